/*
 * Sends one plain email through an SMTP server using settings edited as task properties. Each
 * setter records an undo entry through the task core before storing its value, so the core must be
 * set first. The core is set by Initialize or restored first by the serialization constructor.
 * GetObjectData and that constructor share a versioned set of key names. Run builds a client and a
 * message from the current properties, sends it, and disposes both afterwards.
 */
using System;
using System.Text;
using System.ComponentModel;
using Microsoft.Win32;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Runtime.Serialization;
using System.Net.Mail;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    /// <summary>
    /// A task for sending email.
    /// </summary>
    [Serializable]
    public class EmailTask : ITaskImplementation, ISerializable
    {
        #region Constants
        /// <summary>
        /// Stored under "EmailTaskVersion"; the serialization constructor accepts only this value.
        /// </summary>
        private const string _version = "1";
        #endregion

        #region ITaskImplementation Members

        ITaskCore _taskCore;

        /// <summary>
        /// Null until Initialize runs or the task is deserialized, and every property setter calls
        /// through it.
        /// </summary>
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get
            {
                return "Email";
            }
        }

        [Browsable(false)]
        public string TreePath
        {
            get
            {
                return "Communication";
            }
        }

        #endregion

        #region Implementation
        private string _host;
        /// <summary>
        /// Default port used when the property is never changed.
        /// </summary>
        private int _port = 25;
        private string _from;
        private string _to;
        private string _message;
        private string _subject;




        [Description("The email server's host name.")]
        [Category("Behavior")]
        public string Host
        {
            get { return _host; }
            set
            {
                // Records the old and new host for undo before overwriting the field.
                TaskCore.AddUndoPropertyChangedItem("Host", this, _host, value);
                _host = value;

            }
        }

        [Description("The port that the email server runs on.  Note that outgoing email typically runs on port 25.")]
        [Category("Behavior")]
        public int Port
        {
            get { return _port; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Port", this, _port, value);
                _port = value;

            }
        }

        [Description("Who the email is from.")]
        [Category("Behavior")]
        public string From
        {
            get { return _from; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("From", this, _from, value);
                _from = value;

            }
        }

        [Category("Behavior")]
        [Description("Who the email will be sent to.  Note that you can include multiple addresses by delimiting them with semi-colons.")]
        public string To
        {
            get { return _to; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("To", this, _to, value);
                _to = value;

            }
        }

        [Description("The message that will be sent in the body of the email.")]
        [Category("Behavior")]
        public string Message
        {
            get { return _message; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Message", this, _message, value);
                _message = value;

            }
        }

        [Category("Behavior")]
        [Description("The subject of the email.")]
        public string Subject
        {
            get { return _subject; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Subject", this, _subject, value);
                _subject = value;

            }
        }











        #endregion

        #region Serialization



        public EmailTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {

        }


        protected EmailTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();
            string taskVersion = info.GetString("EmailTaskVersion");

            //Include a complete switch statement for each version that might contain missing values.

            switch (taskVersion)
            {
                case _version:


                    // Restored first because the setters below record undo through the task core.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    Host = info.GetString("Host");
                    // Port is stored as an Int32, so it is read back with GetInt32.
                    Port = info.GetInt32("Port");
                    From = info.GetString("From");
                    To = info.GetString("To");
                    Message = info.GetString("Message");
                    Subject = info.GetString("Subject");

                    break;


                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        #endregion

        #region ISerializable Members

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Key names must match those read by the serialization constructor.
            info.AddValue("EmailTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("Host", Host);
            info.AddValue("Port", Port);
            info.AddValue("From", From);
            info.AddValue("To", To);
            info.AddValue("Message", Message);
            info.AddValue("Subject", Subject);
        }


        #endregion


        #region ITaskImplementation Members



        public void Run()
        {
            // A new client is created for each run from the current Host and Port.
            SmtpClient client = new SmtpClient(Host, Port);
            // Parsing the sender here throws for a null or malformed From before anything is sent.
            MailAddress fromAddress = new MailAddress(From);
            MailMessage msg = new MailMessage();
            msg.From = fromAddress;
            // The recipient list is parsed as comma-separated, so semicolons are turned into
            // commas first. For example, "first;second" becomes "first,second" and adds two
            // recipients.
            msg.To.Add(To.Replace(';', ','));
            msg.Body = Message;
            msg.Subject = Subject;


            // The finally block disposes the message and the client whether Send succeeds or
            // throws.
            try
            {
                client.Send(msg);
            }
            finally
            {
                msg.Dispose();
                client.Dispose();
            }
        }

        public void Initialize(ITaskCore taskCore)
        {
            TaskCore = taskCore;
        }

        /// <summary>
        /// Nothing to clear; Run keeps no state between calls.
        /// </summary>
        public void Reset()
        {

        }

        #endregion
    }
}
