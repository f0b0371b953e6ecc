/*
 * Defines two Dynamo nodes that turn an alpha slider and three red, green and blue text values
 * into a DSCore color, plus the WPF controls that edit those values. One node returns the color
 * alone; the other pairs it with input geometry for display. Each model keeps its values as
 * properties that raise change notifications and mark the node modified. When the graph builds,
 * BuildOutputAst reads them and bakes them as integer literals into a DSCore.Color.ByARGB call
 * through the shared BuildColor. Each view customization creates its control, places it in the
 * node's input grid and sets the model as its DataContext, and the controls update a preview
 * swatch from typed values or from the screen pixel under the mouse.
 */
using Autodesk.DesignScript.Runtime;
using Dynamo.Controls;
using Dynamo.Graph.Nodes;
using Dynamo.Wpf;
using Newtonsoft.Json;
using ProtoCore.AST.AssociativeAST;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DataShapesZT.DataShapesZT
{
    /// <summary>
    /// Node that wraps its one geometry input with a color built from this node's own slider and
    /// boxes; the attributes describe one input and one output, and the parameterless constructor
    /// creates matching ports.
    /// </summary>
    [IsDesignScriptCompatible]
    [NodeName("GeomPreview")]
    [NodeDescription("UI Node to customize geometry previews.")]
    [NodeCategory("Data-Shapes.Geometry.Preview")]
    [InPortNames(new string[] { "Geometry" })]
    [InPortTypes(new string[] { "Gemetry" })]
    [InPortDescriptions(new string[] { "Input Geometry" })]
    [OutPortNames(new string[] { "GeometryColor" })]
    [OutPortTypes(new string[] { "Modifiers.GeometryColor" })]
    [OutPortDescriptions(new string[] { "Display Geometry" })]


    public class GeomPreviewNodeModel : NodeModel
    {

        // Backing value for the alpha channel, starting at 0; BuildColor converts it with
        // Convert.ToInt32, which rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        private double _sliderValue;
        public double SliderValue
        {
            get
            {
                return _sliderValue;
            }
            set
            {
                _sliderValue = value;
                this.RaisePropertyChanged("SliderValue");
                // Marking the node modified lets Dynamo rebuild its AST; the output only sees the
                // new value once BuildOutputAst runs again, because that method copies the values
                // into literals.
                OnNodeModified(false);
            }
        }

        // Kept as a string so the box can hold whatever was typed; it is parsed only when the AST
        // is built, so "300" is stored here and reaches ByARGB as 300.
        private string _rValue = "100";
        public string rValue
        {
            get
            {
                return _rValue;
            }
            set
            {
                _rValue = value;
                RaisePropertyChanged("rValue");
                OnNodeModified(false);
            }
        }

        private string _gValue = "100";
        public string gValue
        {
            get
            {
                return _gValue;
            }
            set
            {
                _gValue = value;
                RaisePropertyChanged("gValue");
                OnNodeModified(false);
            }
        }

        private string _bValue = "100";
        public string bValue
        {
            get
            {
                return _bValue;
            }
            set
            {
                _bValue = value;
                RaisePropertyChanged("bValue");
                OnNodeModified(false);
            }
        }

        // Used when a saved graph is loaded: the ports come from the file, so this constructor
        // adds none and does not call RegisterAllPorts.
        [JsonConstructor]
        protected GeomPreviewNodeModel(IEnumerable<PortModel> Inports, IEnumerable<PortModel> Outports)
            : base(Inports, Outports)
        {
        }

        // Path for a node newly placed from the library: the ports are created here, and
        // RegisterAllPorts must come after they are added so the node registers them.
        public GeomPreviewNodeModel()
        {
          
            InPorts.Add(new PortModel(PortType.Input, this, new PortData("Geometry", "Input Geometry")));
            OutPorts.Add(new PortModel(PortType.Output, this, new PortData("GeometryColor", "Display Geometry")));

            RegisterAllPorts();
        }

        // inputAstNodes[0] is the AST for the Geometry input, and the color comes from the current
        // property values, so output 0 is assigned GeometryColor.ByGeometryColor(geometry,
        // ByARGB(a, r, g, b)).
        public override IEnumerable<AssociativeNode> BuildOutputAst(List<AssociativeNode> inputAstNodes)
        {
            var geometryColor = AstFactory.BuildFunctionCall(
                new Func<Autodesk.DesignScript.Geometry.Geometry, DSCore.Color, Modifiers.GeometryColor>(Modifiers.GeometryColor.ByGeometryColor),
                new List<AssociativeNode> { inputAstNodes[0], ByArgbUINodeModel.BuildColor(SliderValue, rValue, gValue, bValue) });
            return new[] { AstFactory.BuildAssignment(GetAstIdentifierForOutputIndex(0), geometryColor) };
        }
    }

    /// <summary>
    /// Same color values as GeomPreviewNodeModel but with no input ports; its single output is the
    /// color itself.
    /// </summary>
    [IsDesignScriptCompatible]
    [NodeName("UI.Color.ByArgbUI")]
    [NodeDescription("UI Node create DSCore Colors.")]
    [NodeCategory("Data-Shapes")]
    [InPortNames(new string[] { })]
    [InPortTypes(new string[] { })]
    [InPortDescriptions(new string[] { })]
    [OutPortNames(new string[] { "Color" })]
    [OutPortTypes(new string[] { "DSCore.Color" })]
    [OutPortDescriptions(new string[] { "Dynamo Color" })]


    public class ByArgbUINodeModel : NodeModel
    {

        // Same pattern as the geometry node: each setter notifies the view and marks this node
        // modified.
        private double _sliderValue;
        public double SliderValue
        {
            get
            {
                return _sliderValue;
            }
            set
            {
                _sliderValue = value;
                this.RaisePropertyChanged("SliderValue");
                OnNodeModified(false);
            }
        }

        private string _rValue = "100";
        public string rValue
        {
            get
            {
                return _rValue;
            }
            set
            {
                _rValue = value;
                RaisePropertyChanged("rValue");
                OnNodeModified(false);
            }
        }

        private string _gValue = "100";
        public string gValue
        {
            get
            {
                return _gValue;
            }
            set
            {
                _gValue = value;
                RaisePropertyChanged("gValue");
                OnNodeModified(false);
            }
        }

        private string _bValue = "100";
        public string bValue
        {
            get
            {
                return _bValue;
            }
            set
            {
                _bValue = value;
                RaisePropertyChanged("bValue");
                OnNodeModified(false);
            }
        }

        [JsonConstructor]
        protected ByArgbUINodeModel(IEnumerable<PortModel> Inports, IEnumerable<PortModel> Outports)
            : base(Inports, Outports)
        {
        }

        public ByArgbUINodeModel()
        {
          
            // Only an output port is created, so the node's result depends solely on the four
            // properties below.
            OutPorts.Add(new PortModel(PortType.Output, this, new PortData("Color", "Color")));

            RegisterAllPorts();
        }

        // A from the slider, R, G and B from the boxes. An empty box can't be parsed, so the node
        // fails until the box is filled again.
        internal static AssociativeNode BuildColor(double sliderValue, string rValue, string gValue, string bValue)
        {
            // Argument order follows ByARGB: alpha, red, green, blue. For a slider value of 127.6
            // and boxes "10", "20" and "30", the call becomes ByARGB(128, 10, 20, 30).
            return AstFactory.BuildFunctionCall(new Func<int, int, int, int, DSCore.Color>(DSCore.Color.ByARGB), new List<AssociativeNode>
            {
                AstFactory.BuildIntNode(Convert.ToInt32(sliderValue)),
                AstFactory.BuildIntNode(int.Parse(rValue)),
                AstFactory.BuildIntNode(int.Parse(gValue)),
                AstFactory.BuildIntNode(int.Parse(bValue))
            });
        }

        // Same color call as in GeomPreviewNodeModel, assigned straight to output 0.
        public override IEnumerable<AssociativeNode> BuildOutputAst(List<AssociativeNode> inputAstNodes)
        {
            return new[] { AstFactory.BuildAssignment(GetAstIdentifierForOutputIndex(0), BuildColor(SliderValue, rValue, gValue, bValue)) };
        }
    }


    /// <summary>
    /// View customization for the geometry node; Dynamo passes the model and its NodeView to
    /// CustomizeView.
    /// </summary>
    [IsVisibleInDynamoLibrary(false)]
    public class GeomPreviewNodeView : INodeViewCustomization<DataShapesZT.GeomPreviewNodeModel>, IDisposable
    {

        [IsVisibleInDynamoLibrary(false)]
        public void CustomizeView(GeomPreviewNodeModel model, NodeView nodeView)
        {
            var nodeViewControl = new DataShapesZT.nodeUI();
            nodeView.inputGrid.Children.Add(nodeViewControl);

            // With the model as DataContext, any bindings in the control's markup resolve against
            // SliderValue, rValue, gValue and bValue.
            nodeViewControl.DataContext = model;
        }

        /// <summary>
        /// Holds no resources of its own, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Same wiring as GeomPreviewNodeView, using ByArgbUInodeUI for the color-only node.
    /// </summary>
    [IsVisibleInDynamoLibrary(false)]
    public class ByArgbUINodeView : INodeViewCustomization<DataShapesZT.ByArgbUINodeModel>, IDisposable
    {

        [IsVisibleInDynamoLibrary(false)]
        public void CustomizeView(ByArgbUINodeModel model, NodeView nodeView)
        {
            var nodeViewControl = new DataShapesZT.ByArgbUInodeUI();
            nodeView.inputGrid.Children.Add(nodeViewControl);

            // As above, the model becomes the binding source for the control.
            nodeViewControl.DataContext = model;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Interaction logic for ByArgbUInodeUI.xaml
    /// </summary>
    [IsVisibleInDynamoLibrary(false)]
    public partial class ByArgbUInodeUI : UserControl
    {
        [IsVisibleInDynamoLibrary(false)]
        public ByArgbUInodeUI()
        {
            InitializeComponent();
        }

        [IsVisibleInDynamoLibrary(false)]
        private static System.Drawing.Color GetPixel(System.Drawing.Point position)
        {
            // Copies a single screen pixel at position into a 1×1 bitmap and reads it back. The
            // Graphics is disposed before GetPixel reads the bitmap, and System.Drawing.Color is a
            // struct, so the returned value stays valid after the bitmap is disposed.
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(position, new System.Drawing.Point(0, 0), new System.Drawing.Size(1, 1));
                }
                return bitmap.GetPixel(0, 0);
            }
        }

        [IsVisibleInDynamoLibrary(false)]
        private void ColorgetPixelColor(object sender, MouseEventArgs e)
        {
            // Reads the screen, not the image source, so the result is whatever is drawn at that
            // point after the Fill stretch, scaling and any overlapping window.
            // The position relative to this control is converted to screen coordinates because
            // CopyFromScreen works in screen space.
            Point pointMouse = Mouse.GetPosition(this);
            Point pointToWindow = this.PointToScreen(pointMouse);

            var X = pointToWindow.X; 
            var Y = pointToWindow.Y;

            // Flooring before conversion keeps the pixel under the pointer: X = 120.7 gives 120,
            // and on a monitor left of the primary X = -0.3 gives -1 rather than the 0 that
            // rounding would give.
            var pixelColor = GetPixel(new System.Drawing.Point(System.Convert.ToInt32(System.Math.Floor(X)), System.Convert.ToInt32(System.Math.Floor(Y))));

            // Boxes and swatch are both written so they show the picked color; alpha is not read
            // from the screen, and the slider keeps its value.
            RED.Text = pixelColor.R.ToString();
            GREEN.Text = pixelColor.G.ToString();
            BLUE.Text = pixelColor.B.ToString();

            System.Windows.Media.SolidColorBrush prevBrush = new System.Windows.Media.SolidColorBrush();
            prevBrush.Color = Color.FromRgb(pixelColor.R, pixelColor.G, pixelColor.B);
            prev.Fill = prevBrush;
        }

        [IsVisibleInDynamoLibrary(false)]
        private void Colortyping(object sender, RoutedEventArgs e)
        {

            byte redColorvalue;
            byte greenColorvalue;
            byte blueColorvalue;
            // Empty text, or anything above 255 such as "256", fails to parse and leaves the
            // preview as it was.
            if (!byte.TryParse(RED.Text, out redColorvalue) || !byte.TryParse(GREEN.Text, out greenColorvalue) || !byte.TryParse(BLUE.Text, out blueColorvalue))
            {
                return;
            }

            // All three values parsed, so the swatch shows them as an opaque color; the slider's
            // alpha is not applied to the preview.
            System.Windows.Media.SolidColorBrush prevBrush = new System.Windows.Media.SolidColorBrush();
            prevBrush.Color = Color.FromRgb(redColorvalue, greenColorvalue, blueColorvalue);
            prev.Fill = prevBrush;
        }

        [IsVisibleInDynamoLibrary(false)]
        private void Colorclickcollapse(object sender, RoutedEventArgs e)
        {
            // RED's visibility serves as the collapsed flag, so every control listed here has to
            // be toggled together for the two states to stay consistent.
            if (RED.Visibility != Visibility.Collapsed)
            {
                RED.Visibility = Visibility.Collapsed;
                GREEN.Visibility = Visibility.Collapsed;
                BLUE.Visibility = Visibility.Collapsed;
                LR.Visibility = Visibility.Collapsed;
                LG.Visibility = Visibility.Collapsed;
                LB.Visibility = Visibility.Collapsed;
                LA.Visibility = Visibility.Collapsed;
                slider.Visibility = Visibility.Collapsed;
                Chromo.Visibility = Visibility.Collapsed;
                prev.Visibility = Visibility.Collapsed;
                // Collapsed height; the button takes the swatch's brush so the current color stays
                // visible in the narrow bar.
                this.Height = 25;
                collapse.Content = "▼";
                collapse.Background = prev.Fill;
            }
            else
            {
                RED.Visibility = Visibility.Visible;
                GREEN.Visibility = Visibility.Visible;
                BLUE.Visibility = Visibility.Visible;
                LR.Visibility = Visibility.Visible;
                LG.Visibility = Visibility.Visible;
                LB.Visibility = Visibility.Visible;
                LA.Visibility = Visibility.Visible;
                slider.Visibility = Visibility.Visible;
                Chromo.Visibility = Visibility.Visible;
                prev.Visibility = Visibility.Visible;
                // Expanded height for this control; expanding also restores the gray button
                // background.
                this.Height = 170;
                collapse.Content = "▲";
                System.Windows.Media.SolidColorBrush Brush = new System.Windows.Media.SolidColorBrush();
                Brush.Color = Color.FromRgb(221,221,221);
                collapse.Background = Brush;
            }
        }

        private void ColornumsOnly(object sender, TextCompositionEventArgs e)
        {
            // Any non-digit in the composed text marks the event handled and drops it, so "a" or
            // "-" is rejected and "7" accepted; values above 255 still get through and are left to
            // the later parsing.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }

    /// <summary>
    /// Interaction logic for nodeUI.xaml
    /// </summary>
    [IsVisibleInDynamoLibrary(false)]
    public partial class nodeUI : UserControl
    {
        /// <summary>
        /// Control for the geometry preview node, with the same boxes, slider, swatch and collapse
        /// button as ByArgbUInodeUI.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public nodeUI()
        {
            InitializeComponent();
        }

        [IsVisibleInDynamoLibrary(false)]
        private static System.Drawing.Color GetPixel(System.Drawing.Point position)
        {
            // Same one-pixel screen read as in ByArgbUInodeUI.
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(position, new System.Drawing.Point(0, 0), new System.Drawing.Size(1, 1));
                }
                return bitmap.GetPixel(0, 0);
            }
        }

        [IsVisibleInDynamoLibrary(false)]
        private void getPixelColor(object sender, MouseEventArgs e)
        {
            // Same pointer-to-screen conversion and pixel pick as ColorgetPixelColor, writing this
            // control's boxes and swatch.
            Point pointMouse = Mouse.GetPosition(this);
            Point pointToWindow = this.PointToScreen(pointMouse);

            var X = pointToWindow.X;
            var Y = pointToWindow.Y;

            var pixelColor = GetPixel(new System.Drawing.Point(System.Convert.ToInt32(System.Math.Floor(X)), System.Convert.ToInt32(System.Math.Floor(Y))));

            RED.Text = pixelColor.R.ToString();
            GREEN.Text = pixelColor.G.ToString();
            BLUE.Text = pixelColor.B.ToString();

            System.Windows.Media.SolidColorBrush prevBrush = new System.Windows.Media.SolidColorBrush();
            prevBrush.Color = Color.FromRgb(pixelColor.R, pixelColor.G, pixelColor.B);
            prev.Fill = prevBrush;
        }

        [IsVisibleInDynamoLibrary(false)]
        private void typing(object sender, RoutedEventArgs e)
        {

            byte redColorvalue;
            byte greenColorvalue;
            byte blueColorvalue;
            // Empty text, or anything above 255 such as "256", fails to parse and leaves the
            // preview as it was.
            if (!byte.TryParse(RED.Text, out redColorvalue) || !byte.TryParse(GREEN.Text, out greenColorvalue) || !byte.TryParse(BLUE.Text, out blueColorvalue))
            {
                return;
            }

            // The preview is only replaced once all three boxes parse as bytes.
            System.Windows.Media.SolidColorBrush prevBrush = new System.Windows.Media.SolidColorBrush();
            prevBrush.Color = Color.FromRgb(redColorvalue, greenColorvalue, blueColorvalue);
            prev.Fill = prevBrush;
        }

        [IsVisibleInDynamoLibrary(false)]
        private void clickcollapse(object sender, RoutedEventArgs e)
        {
            // Same collapse toggle as Colorclickcollapse, keyed on RED's visibility.
            if (RED.Visibility != Visibility.Collapsed)
            {
                RED.Visibility = Visibility.Collapsed;
                GREEN.Visibility = Visibility.Collapsed;
                BLUE.Visibility = Visibility.Collapsed;
                LR.Visibility = Visibility.Collapsed;
                LG.Visibility = Visibility.Collapsed;
                LB.Visibility = Visibility.Collapsed;
                LA.Visibility = Visibility.Collapsed;
                slider.Visibility = Visibility.Collapsed;
                Chromo.Visibility = Visibility.Collapsed;
                prev.Visibility = Visibility.Collapsed;
                this.Height = 25;
                collapse.Content = "▼";
                collapse.Background = prev.Fill;
            }
            else
            {
                RED.Visibility = Visibility.Visible;
                GREEN.Visibility = Visibility.Visible;
                BLUE.Visibility = Visibility.Visible;
                LR.Visibility = Visibility.Visible;
                LG.Visibility = Visibility.Visible;
                LB.Visibility = Visibility.Visible;
                LA.Visibility = Visibility.Visible;
                slider.Visibility = Visibility.Visible;
                Chromo.Visibility = Visibility.Visible;
                prev.Visibility = Visibility.Visible;
                // Expanded height is 192 here, against 170 in ByArgbUInodeUI.
                this.Height = 192;
                collapse.Content = "▲";
                System.Windows.Media.SolidColorBrush Brush = new System.Windows.Media.SolidColorBrush();
                Brush.Color = Color.FromRgb(221,221,221);
                collapse.Background = Brush;
            }
        }

        private void numsOnly(object sender, TextCompositionEventArgs e)
        {
            // Same digit-only filter as ColornumsOnly.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
