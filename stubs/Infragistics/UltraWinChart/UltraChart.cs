// Stands in for Infragistics.Win.UltraWinChart.UltraChart (Infragistics chart): a control that
// draws the line series of its data table with GDI+ (title, legend, axes, labels through the
// format strings and LabelHash renderers, scroll scales), and gives that picture as an image,
// a file, the clipboard or a print.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.Win.UltraWinChart
{
    public partial class UltraChart : Control, ISupportInitialize
    {
        private bool _initializing;

        public UltraChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Action changed = Changed;
            Data = new DataAppearance(changed);
            Axis = new AxisAppearance(changed);
            TitleTop = new TitleAppearance(changed);
            Legend = new LegendAppearance(changed);
        }

        public ChartType ChartType { get; set; }
        public DataAppearance Data { get; }
        public AxisAppearance Axis { get; }
        public AreaChartAppearance AreaChart { get; } = new AreaChartAppearance();
        public TitleAppearance TitleTop { get; }
        public LegendAppearance Legend { get; }
        public BorderAppearance Border { get; } = new BorderAppearance();
        public ColorAppearance ColorModel { get; } = new ColorAppearance();
        public EffectsAppearance Effects { get; } = new EffectsAppearance();
        public TooltipsAppearance Tooltips { get; } = new TooltipsAppearance();

        /// <summary>Label renderers (IRenderLabel) by the ID their format-string token names.</summary>
        public Hashtable LabelHash { get; set; }

        /// <summary>Shown instead of the lines when there is nothing to draw.</summary>
        public string EmptyChartText { get; set; } = string.Empty;

        public object DataSource
        {
            get => Data.DataSource;
            set => Data.DataSource = value;
        }

        /// <summary>The chart as it looks now, at the control's size.</summary>
        public Image Image => RenderImage(ImageSize);

        public void DataBind()
        {
            Invalidate();
        }

        public void CopyToClipboard()
        {
            // The clipboard keeps the picture (it may hand it out later), so it is not disposed here.
            Clipboard.SetImage(RenderImage(ImageSize));
        }

        public void PrintChart(PrinterSettings printerSettings, PageSettings pageSettings)
        {
            using (var document = new PrintDocument { PrinterSettings = printerSettings, DefaultPageSettings = pageSettings })
            {
                document.PrintPage += (sender, e) => new ChartRenderer(this).Draw(e.Graphics, e.MarginBounds);
                document.Print();
            }
        }

        public void SaveTo(Stream stream, ImageFormat format, Size size, SizeF resolution)
        {
            using (Bitmap image = RenderImage(size))
            {
                image.SetResolution(resolution.Width, resolution.Height);
                image.Save(stream, format);
            }
        }

        public void SaveTo(Stream stream, RenderingType renderingType)
        {
            ImageFormat format = renderingType == RenderingType.Jpeg ? ImageFormat.Jpeg
                : renderingType == RenderingType.Gif ? ImageFormat.Gif
                : renderingType == RenderingType.Bmp ? ImageFormat.Bmp : ImageFormat.Png;
            SaveTo(stream, format, ImageSize, new SizeF(96, 96));
        }

        void ISupportInitialize.BeginInit()
        {
            _initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            new ChartRenderer(this).Draw(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        private Size ImageSize => Width > 0 && Height > 0 ? Size : new Size(600, 300);

        private Bitmap RenderImage(Size size)
        {
            var image = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(image))
                new ChartRenderer(this).Draw(graphics, new Rectangle(Point.Empty, size));
            return image;
        }

        private void Changed()
        {
            if (!_initializing)
                Invalidate();
        }
    }
}
