// Stands in for Infragistics.Win.IEditorDataFilter and EditorDataFilterConvertArgs (Infragistics
// UI suite): the hook through which an editor's value is turned into the text it shows.
namespace Infragistics.Win
{
    public interface IEditorDataFilter
    {
        object Convert(EditorDataFilterConvertArgs convertArgs);
    }

    public partial class EditorDataFilterConvertArgs
    {
        public EditorDataFilterConvertArgs(ConversionDirection direction, object value, object context)
        {
            Direction = direction;
            Value = value;
            Context = context;
        }

        public ConversionDirection Direction { get; }
        public object Value { get; }
        /// <summary>The object being converted for, in a grid the UltraGridCell.</summary>
        public object Context { get; }
        /// <summary>Set by the filter when its result replaces the editor's own conversion.</summary>
        public bool Handled { get; set; }
    }
}
