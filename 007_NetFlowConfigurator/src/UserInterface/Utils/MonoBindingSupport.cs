using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NetFlowConfigurator.UserInterface.Utils
{
    /// <summary>
    /// Needed on Mono only. The bound data objects validate in their getters and setters and throw a
    /// WarningException, after recording the error, for an empty value. .NET's data binding catches
    /// that and reports it through BindingComplete, which the Binding hands on to its manager and
    /// so to the BindingSource. Mono's Binding drops the formattingEnabled argument of its
    /// constructor (without it a setter's exception escapes from the control's event), lets a
    /// getter's exception escape, and raises BindingComplete only on itself. On Mono the properties
    /// of these types are therefore read through descriptors that keep the getter's
    /// WarningException out of the binding (the object has recorded the error), and the view's
    /// bindings get formatting enabled, as the designer asks, and hand BindingComplete on to their
    /// manager.
    /// </summary>
    internal static class MonoBindingSupport
    {
        private static readonly MethodInfo ManagerBindingComplete =
            typeof(BindingManagerBase).GetMethod("OnBindingComplete", BindingFlags.Instance | BindingFlags.NonPublic);
        private static bool _registered;
        [ThreadStatic]
        private static bool _handingOn;

        public static void Register(params Type[] types)
        {
            if (_registered || Type.GetType("Mono.Runtime") == null)
                return;

            _registered = true;
            foreach (Type type in types)
                TypeDescriptor.AddProvider(new Provider(TypeDescriptor.GetProvider(type)), type);
        }

        /// <summary>
        /// Makes each binding of the parent's controls report to BindingComplete as .NET's Binding
        /// does: with formatting enabled, handed on to its manager.
        /// </summary>
        public static void ReportBindingComplete(Control parent)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;

            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    binding.BindingComplete += HandOn;
                    binding.FormattingEnabled = true;
                }
                ReportBindingComplete(control);
            }
        }

        /// <summary>
        /// Mono's ErrorProvider selects a control the first time it sets an error for it, which
        /// validates the control left and so reports again from inside this report. That report is
        /// dropped, or two controls would report each other without end.
        /// </summary>
        private static void HandOn(object sender, BindingCompleteEventArgs e)
        {
            if (_handingOn)
                return;

            _handingOn = true;
            try
            {
                ManagerBindingComplete.Invoke(((Binding)sender).BindingManagerBase, new object[] { e });
            }
            finally
            {
                _handingOn = false;
            }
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
                _inner.SetValue(component, value);
            }
        }
    }
}
