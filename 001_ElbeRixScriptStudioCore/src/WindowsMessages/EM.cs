/*
 * Win32 edit-control message numbers, written in decimal: 176 to 217 is 0xB0 to 0xD9. As const
 * fields, they are compiled into every place that uses them, so a changed value reaches only code
 * that is recompiled. Being internal members of a non-public class, they are visible only inside
 * this assembly.
 */
namespace WindowsMessages
{
    class EM
    {
        /// <summary>
        /// GETSEL is 176, which is 0xB0, the lowest number in this set.
        /// </summary>
        internal const int GETSEL = 176;
        internal const int SETSEL = 177;
        internal const int GETRECT = 178;
        internal const int SETRECT = 179;
        internal const int SETRECTNP = 180;
        internal const int SCROLL = 181;
        internal const int LINESCROLL = 182;
        internal const int SCROLLCARET = 183;
        internal const int GETMODIFY = 184;
        internal const int SETMODIFY = 185;
        internal const int GETLINECOUNT = 186;
        internal const int LINEINDEX = 187;
        internal const int SETHANDLE = 188;
        internal const int GETHANDLE = 189;
        internal const int GETTHUMB = 190;
        internal const int LINELENGTH = 193;
        internal const int REPLACESEL = 194;
        internal const int GETLINE = 196;
        internal const int LIMITTEXT = 197;
        internal const int CANUNDO = 198;
        internal const int UNDO = 199;
        internal const int FMTLINES = 200;
        internal const int LINEFROMCHAR = 201;
        internal const int SETTABSTOPS = 203;
        internal const int SETPASSWORDCHAR = 204;
        internal const int EMPTYUNDOBUFFER = 205;
        internal const int GETFIRSTVISIBLELINE = 206;
        internal const int SETREADONLY = 207;
        internal const int SETWORDBREAKPROC = 208;
        internal const int GETWORDBREAKPROC = 209;
        internal const int GETPASSWORDCHAR = 210;
        internal const int SETMARGINS = 211;
        internal const int GETMARGINS = 212;
        /// <summary>
        /// SETLIMITTEXT shares 197 with LIMITTEXT, so both names send the same message.
        /// </summary>
        internal const int SETLIMITTEXT = 197;
        internal const int GETLIMITTEXT = 213;
        /// <summary>
        /// 214 and 215 are 0xD6 and 0xD7: POSFROMCHAR maps a character index to a point, and
        /// CHARFROMPOS maps the other way.
        /// </summary>
        internal const int POSFROMCHAR = 214;
        internal const int CHARFROMPOS = 215;
        internal const int SETIMESTATUS = 216;
        internal const int GETIMESTATUS = 217;
    }
}
