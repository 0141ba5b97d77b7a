/*
 * Code-behind for a panel that shows the rubber scale's reading, barcode, photoelectric signals
 * and flow arrows. Each boolean signal is a bindable dependency property whose change callback
 * forwards the value to a CLR setter. That setter stores it in a matching State property and
 * switches image sources between shared on and off bitmaps. Most signals drive two image elements,
 * one for the layout with a conveyor and a counterpart whose name ends in s for the layout without
 * it. The constructor loads the XAML and then calls MiddleScale, which chooses the layout from the
 * RubberConveyorExist app setting.
 */
using RubberMonitor.Common.SystemClass;
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace RubberMonitor.UserControls
{
    /// <summary>
    /// 注塑生产监控项目
    /// 胶料称量信息
    /// </summary>
    public partial class ucRubberScale : UserControl
    {

        /// <summary>
        /// 只加载一次图片
        /// </summary>
        private static BitmapImage LaserOnImageSource = new BitmapImage(new Uri(@"../Images/G-on.png", UriKind.Relative));
        /// <summary>
        /// All four bitmaps are shared by every instance of the control; the setters only assign
        /// these references and never create new images.
        /// </summary>
        private static BitmapImage LaserOffImageSource = new BitmapImage(new Uri(@"../Images/G-off.png", UriKind.Relative));
        private static BitmapImage ArrowOnImageSource = new BitmapImage(new Uri(@"../Images/arrow4g.png", UriKind.Relative));
        private static BitmapImage ArrowOffImageSource = new BitmapImage(new Uri(@"../Images/arrow4w.png", UriKind.Relative));

        /// <summary>
        /// WeighingValue, RubberBarcode and RubberSection have no metadata or change callback, so
        /// their defaults are null for the strings and 0 for RubberSection, and setting them
        /// changes no image in code.
        /// </summary>
        public static readonly DependencyProperty WeighingValueProperty = DependencyProperty.Register("WeighingValue",
            typeof(string), typeof(ucRubberScale));

        public static readonly DependencyProperty RubberBarcodeProperty = DependencyProperty.Register("RubberBarcode",
             typeof(string), typeof(ucRubberScale));

        /// <summary>
        /// Storage read by the ScalePS getter, default false. It is registered as attached, but the
        /// code here only sets it on this control, through the ScalePS setter.
        /// </summary>
        public static readonly DependencyProperty ScalePSStateProperty =
            DependencyProperty.RegisterAttached("ScalePSState", typeof(bool), typeof(ucRubberScale),
             new UIPropertyMetadata(false));
        /// <summary>
        /// Bindings set this property directly and bypass the CLR wrapper. The callback forwards
        /// the new value to the ScalePS setter, the only place the images are swapped. The setter
        /// writes ScalePSState, not this property, so forwarding does not re-enter the callback.
        /// </summary>
        public static readonly DependencyProperty ScalePSProperty = DependencyProperty.Register("ScalePS",
            typeof(bool), typeof(ucRubberScale), new PropertyMetadata(false, (p, args) =>
            {
                // WPF calls this only when the effective value changes, so the default false never
                // reaches the setter and the images keep whatever the XAML assigns until the first
                // change.
                ucRubberScale m = (ucRubberScale)p; m.ScalePS = (bool)args.NewValue;
            }));

        public static readonly DependencyProperty ConveyorPSStateProperty =
                DependencyProperty.RegisterAttached("ConveyorPSState", typeof(bool), typeof(ucRubberScale),
                 new UIPropertyMetadata(false));
        /// <summary>
        /// Same forwarding pattern as ScalePS; the setter stores into ConveyorPSState.
        /// </summary>
        public static readonly DependencyProperty ConveyorPSProperty = DependencyProperty.Register("ConveyorPS",
            typeof(bool), typeof(ucRubberScale), new PropertyMetadata(false, (p, args) =>
            {
                ucRubberScale m = (ucRubberScale)p; m.ConveyorPS = (bool)args.NewValue;
            }));

        public static readonly DependencyProperty GumArrowToRubberStateProperty =
              DependencyProperty.RegisterAttached("GumArrowToRubberState", typeof(bool), typeof(ucRubberScale),
               new UIPropertyMetadata(false));
        /// <summary>
        /// Same forwarding pattern as ScalePS; the value goes to GumArrowToRubber, which updates
        /// both arrow images.
        /// </summary>
        public static readonly DependencyProperty GumArrowToRubberProperty = DependencyProperty.Register("GumArrowToRubber",
           typeof(bool), typeof(ucRubberScale), new PropertyMetadata(false, (p, args) =>
           {
               ucRubberScale m = (ucRubberScale)p; m.GumArrowToRubber = (bool)args.NewValue;
           }));

        public static readonly DependencyProperty GumArrowToConveyorStateProperty =
             DependencyProperty.RegisterAttached("GumArrowToConveyorState", typeof(bool), typeof(ucRubberScale),
              new UIPropertyMetadata(false));
        /// <summary>
        /// Same forwarding pattern; GumArrowToConveyor updates the single conveyor arrow.
        /// </summary>
        public static readonly DependencyProperty GumArrowToConveyorProperty = DependencyProperty.Register("GumArrowToConveyor",
          typeof(bool), typeof(ucRubberScale), new PropertyMetadata(false, (p, args) =>
          {
              ucRubberScale m = (ucRubberScale)p;
              m.GumArrowToConveyor = (bool)args.NewValue;
          }));

        public static readonly DependencyProperty GumArrowToMixerStateProperty =
             DependencyProperty.RegisterAttached("GumArrowToMixerState", typeof(bool), typeof(ucRubberScale),
              new UIPropertyMetadata(false));

        /// <summary>
        /// Same forwarding pattern; GumArrowToMixer updates the mixer arrow in both layouts.
        /// </summary>
        public static readonly DependencyProperty GumArrowToMixerProperty = DependencyProperty.Register("GumArrowToMixer",
          typeof(bool), typeof(ucRubberScale), new PropertyMetadata(false, (p, args) =>
          {
              ucRubberScale m = (ucRubberScale)p;
              m.GumArrowToMixer = (bool)args.NewValue;
          }));

        public static readonly DependencyProperty RubberSectionProperty = DependencyProperty.Register("RubberSection",
            typeof(int), typeof(ucRubberScale));

        public ucRubberScale()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the named image fields that MiddleScale
            // changes are only assigned while the XAML loads.
            MiddleScale();
        }
        /// <summary>
        /// 称量值
        /// </summary>
        public string WeighingValue
        {
            get { return (string)GetValue(WeighingValueProperty); }
            set { SetValue(WeighingValueProperty, value); }
        }
        /// <summary>
        /// 胶料条码
        /// </summary>
        public string RubberBarcode
        {
            get { return (string)GetValue(RubberBarcodeProperty); }
            set { SetValue(RubberBarcodeProperty, value); }
        }
        /// <summary>
        /// 称激光光电
        /// </summary>
        public bool ScalePS
        {
            // Reads the State property, not ScalePSProperty; after a binding update the two agree
            // because the callback copies the value across.
            get { return (bool)GetValue(ScalePSStateProperty); }
            set
            {
                SetValue(ScalePSStateProperty, value);
                // Any exception while assigning the sources is discarded; the State value is
                // already stored by then, even if the images did not change.
                try
                {
                    if (value)
                    {
                        // The chained assignment sets the conveyor-layout image and its
                        // counterpart ending in s, so the signal shows in whichever layout
                        // MiddleScale left visible.
                        imgRubberLaser.Source = imgRubberLasers.Source = LaserOnImageSource;

                    }
                    else
                    {
                        imgRubberLaser.Source = imgRubberLasers.Source = LaserOffImageSource;
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// 传送光电
        /// </summary>
        public bool ConveyorPS
        {
            get { return (bool)GetValue(ConveyorPSStateProperty); }
            set
            {
                SetValue(ConveyorPSStateProperty, value);
                try
                {
                    if (value)
                    {
                        // Only one image shows this signal, with no counterpart, because
                        // MiddleScale collapses it when there is no conveyor.
                        imgDeliverRubberLaser.Source = LaserOnImageSource;

                    }
                    else
                    {
                        imgDeliverRubberLaser.Source = LaserOffImageSource;
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// 胶料到称量
        /// </summary>
        public bool GumArrowToRubber
        {
            get { return (bool)GetValue(GumArrowToRubberStateProperty); }
            set
            {
                SetValue(GumArrowToRubberStateProperty, value);
                try
                {
                    if (value)
                    {
                        imgGumToRubber.Source = imgGumToRubbers.Source = ArrowOnImageSource;

                    }
                    else
                    {
                        imgGumToRubber.Source = imgGumToRubbers.Source = ArrowOffImageSource;
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// 胶料到传送带
        /// </summary>
        public bool GumArrowToConveyor
        {
            get { return (bool)GetValue(GumArrowToConveyorStateProperty); }
            set
            {
                SetValue(GumArrowToConveyorStateProperty, value);
                try
                {
                    if (value)
                    {
                        // Single image for the same reason as ConveyorPS: it exists only in the
                        // conveyor layout.
                        imgGumToConveyor.Source = ArrowOnImageSource;

                    }
                    else
                    {
                        imgGumToConveyor.Source = ArrowOffImageSource;
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// 胶料到密炼机
        /// </summary>
        public bool GumArrowToMixer
        {
            get { return (bool)GetValue(GumArrowToMixerStateProperty); }
            set
            {
                SetValue(GumArrowToMixerStateProperty, value);
                try
                {
                    if (value)
                    {
                        // Updates both mixer arrows, so the arrow is right in either layout.
                        imgGumToMixer.Source = imgGumToMixers.Source = ArrowOnImageSource;
                    }
                    else
                    {
                        imgGumToMixer.Source = imgGumToMixers.Source = ArrowOffImageSource;
                    }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// 当前正在称料的段数
        /// </summary>
        public int RubberSection
        {
            // Plain value for bindings; no callback, so nothing in code reacts to a new section
            // number.
            get { return (int)GetValue(RubberSectionProperty); }
            set { SetValue(RubberSectionProperty, value); }
        }
        /// <summary>
        /// 传送带是否存在
        /// </summary>
        private void MiddleScale()
        {
            // Exceptions, including a failure to read the configuration, are discarded and leave
            // the layout as the XAML loaded it.
            try
            {
                // Only the exact string Y means a conveyor exists: a missing key gives null, and y
                // or Yes also count as no conveyor, which selects the compact layout.
                bool ConveyorExist = ConfigurationManager.AppSettings["RubberConveyorExist"] == "Y";
                // When a conveyor exists nothing is changed here, so the visibilities set in the
                // XAML stand.
                if (!ConveyorExist)
                {
                    // Hides the conveyor layout and shows the counterparts ending in s;
                    // imgConveyor, imgGumToConveyor and imgDeliverRubberLaser get no replacement,
                    // so those signals are not shown in this layout.
                    this.imgConveyor.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgScale.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgGumToConveyor.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgGumToRubber.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgDeliverRubberLaser.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgRubberLaser.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgGumToMixer.Visibility = System.Windows.Visibility.Collapsed;
                    this.imgScales.Visibility = System.Windows.Visibility.Visible;
                    this.imgGumToMixers.Visibility = System.Windows.Visibility.Visible;
                    this.imgRubberLasers.Visibility = System.Windows.Visibility.Visible;
                    this.imgGumToRubbers.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception) { }
        }

    }

}
