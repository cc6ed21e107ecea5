/*
 * Describes a component property in one of two modes. In the first it wraps an existing
 * PropertyDescriptor, and every member forwards to it. In the second it stands alone, and values
 * are read and written by invoking two delegates' methods on the component through reflection.
 * Each override checks the wrapped descriptor first, so a wrapped descriptor outranks any
 * delegate, type or display name data. In delegate mode the property is read-only exactly when no
 * setter delegate was given, can never be reset, and always reports that it should be serialized.
 */
using System;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.ComponentModel
{
    [Serializable]
    public class DynamicPropertyDescriptor : PropertyDescriptor
    {
        #region Public interface
        /// <summary>
        /// Callers never see the placeholder name and null attributes given to the base, because
        /// Name, DisplayName and Attributes all forward to the wrapped descriptor.
        /// </summary>
        public DynamicPropertyDescriptor(PropertyDescriptor property)
            : base("overridden", null)
        {
            Property = property;
        }

        /// <summary>
        /// Delegate mode: the name and attributes go to the base class, and Name and Attributes
        /// return them from there; a null displayName makes DisplayName fall back to that name.
        /// </summary>
        public DynamicPropertyDescriptor(Type componentType, Type propertyType,
            string propertyName, string displayName, 
            Delegate getMethod, Delegate setMethod, Attribute[] attributes)
            : base(propertyName, attributes)
        {
            _componentType = componentType;
            _propertyType = propertyType;
            _displayName = displayName;
            GetMethod = getMethod;
            SetMethod = setMethod;
        }

        public override void AddValueChanged(object component, EventHandler handler)
        {
            if (Property != null)
                Property.AddValueChanged(component, handler);
            else
                base.AddValueChanged(component, handler);
        }

        /// <summary>
        /// Delegate mode always answers false, so a designer cannot offer a reset for such
        /// properties.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return (Property != null) && (Property.CanResetValue(component));
        }

        public override Type ComponentType
        {
            get { return (Property != null ? Property.ComponentType : _componentType); }
        }

        /// <summary>
        /// In delegate mode the getter delegate's underlying method is invoked on the component
        /// with the property name as its only argument, so that method must take exactly one
        /// parameter for the name.
        /// </summary>
        public override object GetValue(object component)
        {
            if (Property != null)
                return Property.GetValue(component);
            else
                return GetMethod.Method.Invoke(component, new object[] { Name });
        }

        public override bool IsReadOnly
        {
            get { return (Property != null ? Property.IsReadOnly : SetMethod == null); }
        }

        public override Type PropertyType
        {
            get { return (Property != null ? Property.PropertyType : _propertyType); }
        }

        public override void ResetValue(object component)
        {
            if (Property != null)
                Property.ResetValue(component);
            else
                GetMethod.Method.Invoke(component, null);
        }

        /// <summary>
        /// The setter delegate's method receives two arguments, the property name followed by the
        /// new value.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (Property != null)
                Property.SetValue(component, value);
            else
                SetMethod.Method.Invoke(component, new object[] { Name, value });
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Delegate mode answers true unconditionally; wrapped mode asks the wrapped
            // descriptor.
            return (Property == null) || (Property.ShouldSerializeValue(component));
        }
        #endregion Public interface



        #region Implementation
        PropertyDescriptor Property
        {
            get { return _property; }
            set { _property = value; }
        }
        private PropertyDescriptor _property;

        Delegate GetMethod
        {
            get { return _getMethod; }
            set { _getMethod = value; }
        }
        private Delegate _getMethod;

        Delegate SetMethod
        {
            get { return _setMethod; }
            set { _setMethod = value; }
        }
        private Delegate _setMethod;

        private Type _componentType;
        private Type _propertyType;
        private string _displayName;

        public override string Name
        {
            get
            {
                if (Property != null)
                {
                    return Property.Name;
                }
                else
                {
                    return base.Name;
                }
            }
        }

        public override string DisplayName
        {
            get
            {
                if (Property != null)
                {
                    return Property.DisplayName;
                }
                else
                {
                    // Example: a delegate-mode descriptor named "Timeout" with a null display name
                    // shows "Timeout".
                    return _displayName == null ? Name : _displayName;
                }
            }
        }

        public override AttributeCollection Attributes
        {
            get
            {
                if (Property != null)
                {
                    return Property.Attributes;
                }
                else
                {
                    return base.Attributes;
                }
            }
        }
        #endregion Implementation
    }
}
