/*
 * Persists a form's position and client size as per-user settings and restores each one only when
 * a value was actually saved. SaveSettings only assigns the values; writing them to disk needs the
 * base class's Save call.
 */
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Helper class to save and load form settings between sessions
    /// </summary>
    internal class FormSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Location has no default value, so an unsaved setting reads as null.
        /// </summary>
        public bool FormLocationSaved
        {
            get
            {
                return (null != this[_formLocationSetting]);
            }
        }

        /// <summary>
        /// Size also has no default, so under the .NET Framework null alone marks it as unsaved.
        /// </summary>
        public bool FormSizeSaved
        {
            get
            {
                // Mono gives an unsaved Size setting as Size.Empty, not null.
                return (null != this[_formSizeSetting]) && !FormSize.IsEmpty;
            }
        }

        /// <summary>
        /// Checks each Saved flag first, because the FormLocation and FormSize getters unbox the
        /// setting and throw on null.
        /// </summary>
        public virtual void LoadFormSettings(Form form)
        {
            if (FormLocationSaved)
                form.Location = FormLocation;
            if (FormSizeSaved)
                form.ClientSize = FormSize;
        }

        public virtual void SaveSettings(Form form)
        {
            FormLocation = form.Location;
            FormSize = form.ClientSize;
        }

        /// <summary>
        /// The indexer key must equal the property name, because ApplicationSettingsBase looks
        /// settings up by property name.
        /// </summary>
        [UserScopedSetting]
        public Point FormLocation
        {
            get
            {
                return (Point)this[_formLocationSetting];
            }
            set
            {
                this[_formLocationSetting] = value;
            }
        }

        [UserScopedSetting]
        public Size FormSize
        {
            get
            {
                return (Size)this[_formSizeSetting];
            }
            set
            {
                this[_formSizeSetting] = value;
            }
        }

        private const string _formLocationSetting = "FormLocation";
        private const string _formSizeSetting = "FormSize";
    }
}
