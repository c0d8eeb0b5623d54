/*
 * Adds per-user view settings for the NetFlow realtime forms on top of the saved position and
 * size. These cover the refresh rate, the display limit and period, the unit type, the splitter
 * positions and the pane collapsed flags. Each property carries a default string, which
 * ApplicationSettingsBase converts to the property type when nothing has been saved. Unlike the
 * base class's location and size, these getters can therefore unbox without a null check. Saving
 * still needs the base Save call.
 */
using System.Configuration;
using ValteMex.Common.Utility;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Helper class to save and load form settings which all NetFlow Realtime form use.
    /// </summary>
    internal sealed class TrafficFormSettings : FormSettings
    {
        /// <summary>
        /// Reads as 8 until the user saves another value. The cast assumes the stored setting is an
        /// int.
        /// </summary>
        [DefaultSettingValue("8")]
        [UserScopedSetting]
        public int RefreshRate
        {
            get
            {
                return (int)this[_refreshRateSetting];
            }
            set
            {
                this[_refreshRateSetting] = value;
            }
        }

        /// <summary>
        /// Defaults to 5, the same as DisplayPeriod, and is stored separately from it.
        /// </summary>
        [DefaultSettingValue("5")]
        [UserScopedSetting]
        public int DisplayLimit
        {
            get
            {
                return (int)this[_displayLimitSetting];
            }
            set
            {
                this[_displayLimitSetting] = value;
            }
        }

        [DefaultSettingValue("5")]
        [UserScopedSetting]
        public int DisplayPeriod
        {
            get
            {
                return (int)this[_displayPeriodSetting];
            }
            set
            {
                this[_displayPeriodSetting] = value;
            }
        }

        /// <summary>
        /// The default string is converted to UnitType, so it must stay the name of a UnitType
        /// member or the default cannot be converted.
        /// </summary>
        [DefaultSettingValueAttribute("Kilobits")]
        [UserScopedSetting]
        public UnitType UnitDisplay
        {
            get
            {
                return (UnitType)this[_unitDisplaySetting];
            }
            set
            {
                this[_unitDisplaySetting] = value;
            }
        }

        /// <summary>
        /// Splitter positions default to 308 for the chart and 227 for the view. They are plain
        /// ints with no range check, so a restored value is whatever was last saved.
        /// </summary>
        [DefaultSettingValue("308")]
        [UserScopedSetting]
        public int ChartSplitterPosition
        {
            get
            {
                return (int)this[_chartSplitterPositionSetting];
            }
            set
            {
                this[_chartSplitterPositionSetting] = value;
            }
        }

        [DefaultSettingValue("227")]
        [UserScopedSetting]
        public int ViewSplitterPosition
        {
            get
            {
                return (int)this[_viewSplitterPositionSetting];
            }
            set
            {
                this[_viewSplitterPositionSetting] = value;
            }
        }

        /// <summary>
        /// All three collapsed flags default to "False", which the settings system converts to a
        /// bool.
        /// </summary>
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool ViewsPaneCollapsed
        {
            get
            {
                return (bool)this[_viewsPaneCollapsedSetting];
            }
            set
            {
                this[_viewsPaneCollapsedSetting] = value;
            }
        }

        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool InboundTrafficCollapsed
        {
            get
            {
                return (bool)this[_inboundTrafficCollapsedSetting];
            }
            set
            {
                this[_inboundTrafficCollapsedSetting] = value;
            }
        }

        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool OutboundTrafficCollapsed
        {
            get
            {
                return (bool)this[_outboundTrafficCollapsedSetting];
            }
            set
            {
                this[_outboundTrafficCollapsedSetting] = value;
            }
        }

        /// <summary>
        /// The inbound and outbound splitters share the default 360 but are stored independently.
        /// </summary>
        [DefaultSettingValue("360")]
        [UserScopedSetting]
        public int InboundTrafficSplitterPosition
        {
            get
            {
                return (int)this[_inboundTrafficSplitterPositionSetting];
            }
            set
            {
                this[_inboundTrafficSplitterPositionSetting] = value;
            }
        }

        [DefaultSettingValue("360")]
        [UserScopedSetting]
        public int OutboundTrafficSplitterPosition
        {
            get
            {
                return (int)this[_outboundTrafficSplitterPositionSetting];
            }
            set
            {
                this[_outboundTrafficSplitterPositionSetting] = value;
            }
        }

        /// <summary>
        /// Each key must match its property name exactly, because ApplicationSettingsBase resolves
        /// the indexer by property name. Renaming one without the other breaks that setting.
        /// </summary>
        private const string _refreshRateSetting = "RefreshRate";
        private const string _displayLimitSetting = "DisplayLimit";
        private const string _displayPeriodSetting = "DisplayPeriod";
        private const string _unitDisplaySetting = "UnitDisplay";
        private const string _chartSplitterPositionSetting = "ChartSplitterPosition";
        private const string _viewSplitterPositionSetting = "ViewSplitterPosition";
        private const string _viewsPaneCollapsedSetting = "ViewsPaneCollapsed";
        private const string _inboundTrafficCollapsedSetting = "InboundTrafficCollapsed";
        private const string _outboundTrafficCollapsedSetting = "OutboundTrafficCollapsed";
        private const string _inboundTrafficSplitterPositionSetting = "InboundTrafficSplitterPosition";
        private const string _outboundTrafficSplitterPositionSetting = "OutboundTrafficSplitterPosition";
    }
}
