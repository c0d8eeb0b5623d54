// Stands in for Infragistics.UltraChart.Resources.IRenderLabel (Infragistics chart): a label
// renderer that the chart finds in its LabelHash by the <ID> token of a format string and asks
// for the text, handing the label's context (DATA_VALUE, ITEM_LABEL, DATA_ROW).
using System.Collections;

namespace Infragistics.UltraChart.Resources
{
    public interface IRenderLabel
    {
        string ToString(Hashtable Context);
    }
}
