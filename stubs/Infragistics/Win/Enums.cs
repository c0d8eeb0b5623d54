// Stands in for the enums of Infragistics.Win (Infragistics UI suite) that the parts use.
namespace Infragistics.Win
{
    public enum HAlign { Default, Left, Center, Right }

    public enum VAlign { Default, Top, Middle, Bottom }

    public enum DefaultableBoolean { Default, True, False }

    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Rounded1 }

    public enum UIElementButtonStyle { Default, PopupBorderless, FlatBorderless }

    public enum ConversionDirection { EditorToDisplay, DisplayToEditor }
}
