using System;
using System.ComponentModel;
using System.Linq;

namespace NetFlowConfigurator.UserInterface.Utils
{
    /// <summary>
    /// Host-only mend. The bound data objects validate in their getters and setters and throw a
    /// WarningException, after recording the error, for an empty value. .NET's data binding catches
    /// that and reports it through BindingComplete; Mono's lets it escape from the control's event.
    /// On Mono the properties of these types are therefore read and written through descriptors
    /// that keep the WarningException out of the binding (the object has recorded the error).
    /// </summary>
    internal static class MonoBindingSupport
    {
        private static bool _registered;

        public static void Register(params Type[] types)
        {
            if (_registered || Type.GetType("Mono.Runtime") == null)
                return;

            _registered = true;
            foreach (Type type in types)
                TypeDescriptor.AddProvider(new Provider(TypeDescriptor.GetProvider(type)), type);
        }

        private static bool IsWarning(Exception ex)
        {
            return ex is WarningException || ex.InnerException is WarningException;
        }

        private class Provider : TypeDescriptionProvider
        {
            public Provider(TypeDescriptionProvider parent)
                : base(parent)
            { }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new Descriptor(base.GetTypeDescriptor(objectType, instance));
            }
        }

        private class Descriptor : CustomTypeDescriptor
        {
            public Descriptor(ICustomTypeDescriptor parent)
                : base(parent)
            { }

            public override PropertyDescriptorCollection GetProperties()
            {
                return Wrap(base.GetProperties());
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return Wrap(base.GetProperties(attributes));
            }

            private static PropertyDescriptorCollection Wrap(PropertyDescriptorCollection properties)
            {
                return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>()
                    .Select(p => (PropertyDescriptor)new Property(p)).ToArray());
            }
        }

        private class Property : PropertyDescriptor
        {
            private readonly PropertyDescriptor _inner;

            public Property(PropertyDescriptor inner)
                : base(inner)
            {
                _inner = inner;
            }

            public override Type ComponentType { get { return _inner.ComponentType; } }
            public override bool IsReadOnly { get { return _inner.IsReadOnly; } }
            public override Type PropertyType { get { return _inner.PropertyType; } }
            public override bool CanResetValue(object component) { return _inner.CanResetValue(component); }
            public override void ResetValue(object component) { _inner.ResetValue(component); }
            public override bool ShouldSerializeValue(object component) { return _inner.ShouldSerializeValue(component); }

            public override object GetValue(object component)
            {
                try
                {
                    return _inner.GetValue(component);
                }
                catch (Exception ex) when (IsWarning(ex))
                {
                    return null;
                }
            }

            public override void SetValue(object component, object value)
            {
                try
                {
                    _inner.SetValue(component, value);
                }
                catch (Exception ex) when (IsWarning(ex))
                {
                }
            }
        }
    }
}
