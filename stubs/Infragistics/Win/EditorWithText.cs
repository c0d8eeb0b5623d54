// Stands in for Infragistics.Win.EditorWithText (Infragistics UI suite): the plain text editor.
namespace Infragistics.Win
{
    public partial class EditorWithText : EmbeddableEditorBase
    {
    }
}
