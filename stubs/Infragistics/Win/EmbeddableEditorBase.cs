// Stands in for Infragistics.Win.EmbeddableEditorBase (Infragistics UI suite): an editor that a
// grid column shows its cells through; its DataFilter gives the displayed text.
namespace Infragistics.Win
{
    public abstract partial class EmbeddableEditorBase
    {
        public IEditorDataFilter DataFilter { get; set; }
    }
}
