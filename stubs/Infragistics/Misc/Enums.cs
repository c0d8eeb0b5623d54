// Stands in for the enums of Infragistics.Win.Misc (Infragistics UI suite) that the parts use.
namespace Infragistics.Win.Misc
{
    public enum GroupBoxViewStyle { Default, Office2003 }
}
