/*
 * Carries one grid cell's raw value, display text and entity type. The setters are internal, so
 * only this assembly fills them, and the row enumerators overwrite a single instance as they move.
 */
namespace ControlTraffic
{
    public class CellItem
    {
        private object _value;
        private string _dispalyText;
        private GridEntityType _cellType;

        public object Value
        {
            get { return _value; }
            internal set { _value = value; }
        }

        public string DisplayText
        {
            get { return _dispalyText; }
            internal set { _dispalyText = value; }
        }

        public GridEntityType CellType
        {
            get { return _cellType; }
            internal set { _cellType = value; }
        }

        public CellItem(GridEntityType type)
        {
            _cellType = type;
        }
    }
}
