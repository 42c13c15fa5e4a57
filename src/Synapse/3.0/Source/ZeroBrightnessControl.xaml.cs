/*
 * Hosts a brightness toggle and slider for the current device and keeps them in step with the
 * device's LED brightness through an LED brightness client and a shared device-events client. On
 * load it reads the device's brightness and on/off state into the BrightnessModel data context and
 * the controls, then subscribes to brightness-change events. User edits are sent back with Set as
 * an LedBrightness carrying device, on/off state, brightness and active profile. The flags
 * _isUiCall and dragStarted decide which slider value changes are sent, so that values pushed in
 * by code are not echoed back and a drag sends once, when it ends.
 */
namespace Ixtelin.Synapse3.ZeroBrightnessControl
{
    /// <summary>
    /// Interaction logic for ZeroBrightnessControl.xaml
    /// </summary>
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;
    using Contract.LedBrightnessLib;
    using System.Windows.Controls.Primitives;
    using Ixtelin.Synapse3.Logging;
    using System.Threading.Tasks;
    using Contract.Common;

    public partial class ZeroBrightnessControl : UserControl
    {
        private DeviceInfo objDevice;
        private LedBrightness ledGetter;
        private LedBrightnessClient objBrightnessClient;
        /// <summary>
        /// True while the slider thumb is being dragged; it suppresses per-tick sends in
        /// Slider_ValueChanged until Slider_DragCompleted clears it.
        /// </summary>
        private bool dragStarted = false;
        /// <summary>
        /// Starts false, so slider changes are ignored until SetAndLoadDevice has filled the
        /// controls; it is lowered around code-driven slider updates so they are not sent back to
        /// the device.
        /// </summary>
        private bool _isUiCall = false;
        public Profile GetSetProfile { get; set; }
        DeviceEventsClient dec;
        public ZeroBrightnessControl()
        {
            InitializeComponent();
            SetLanguageDictionary();
            dec = DeviceEventsClient.getInstance();
            objDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
            objBrightnessClient = new LedBrightnessClient();
            this.Loaded += new RoutedEventHandler(BrightnessControl_Loaded);
            this.Unloaded += new RoutedEventHandler(BrightnessControl_Unloaded);
        }
        /// <summary>
        /// Detaches from the shared events client so a control that is off screen no longer
        /// receives brightness events.
        /// </summary>
        private void BrightnessControl_Unloaded(object sender, RoutedEventArgs e)
        {
            dec.OnBrightnessChanged -= Dec_OnBrightnessChanged;
        }
        private async void BrightnessControl_Loaded(object sender, RoutedEventArgs e)
        {
            await OnLoad();
            // Removing before adding keeps a single subscription when the control is loaded more
            // than once.
            dec.OnBrightnessChanged -= Dec_OnBrightnessChanged;
            dec.OnBrightnessChanged += Dec_OnBrightnessChanged;
        }
        /// <summary>
        /// Applies brightness changes reported for the current device only; events for other
        /// devices are ignored.
        /// </summary>
        private void Dec_OnBrightnessChanged(Device device, int value)
        {
            if (device.Equals(UtilityFunctions.ConvertDevice(ApplicationSetting._instance.CurrentDevice)))
            {
                _isUiCall = false;
                // Dispatcher.Invoke runs synchronously, so the lowered flag is still in force when
                // ValueChanged fires for this assignment.
                this.Dispatcher.Invoke(() => BrightnessSlider.Value = value);
                _isUiCall = true;
            }

        }

        public async Task OnLoad()
        {
            GetSetProfile = ApplicationSetting._instance.ActiveProfile;
            await SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        /// <summary>
        /// Replaces the stored device, fetches its LED settings by handle and copies them into the
        /// model and controls on the UI thread; a failed fetch is logged and leaves ledGetter as it
        /// was.
        /// </summary>
        public async Task SetAndLoadDevice(DeviceInfo objDevice)
        {
            try
            {
                this.objDevice = objDevice;

                this.ledGetter = await objBrightnessClient.GetByDeviceHandle(objDevice.Handle);
                                
                this.Dispatcher.Invoke(() =>
                {
                    // Without a data context nothing is copied, and _isUiCall is not raised here.
                    if (this.DataContext == null)
                    {
                        return;
                    }
                    (this.DataContext as BrightnessModel).IsBrightnessEnabled = Convert.ToBoolean(ledGetter.State);
                    (this.DataContext as BrightnessModel).BrightnessValue = Convert.ToInt32(ledGetter.Brightness);

                   // Animation is on only while brightness is off, so a State of 0 gives
                   // IsAnimation true.
                   if(Convert.ToBoolean(ledGetter.State))
                    {
                        (this.DataContext as BrightnessModel).IsAnimation = false;
                    }
                    else
                    {
                        (this.DataContext as BrightnessModel).IsAnimation = true;
                    }
                    ApplicationSetting.GetApplicationSettingInstance().IsBrightnessEnables = ledGetter.State;

                    _isUiCall = false;
                    updateControlsBinding();
                    _isUiCall = true;
                });
            }
            catch(Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Stack Trace: "
                                                    + Environment.NewLine + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Copies the model into the toggle and slider, and enables the slider and its labels only
        /// while the toggle is checked.
        /// </summary>
        private void updateControlsBinding()
        {
            btnBrightnessToggle.IsChecked = (this.DataContext as BrightnessModel).IsBrightnessEnabled;
            BrightnessSlider.Value = (this.DataContext as BrightnessModel).BrightnessValue;
            if ((bool)btnBrightnessToggle.IsChecked)
            {
                this.BrightnessSlider.IsEnabled = true;
                this.gridBrightnessLabels.IsEnabled = true;
            }
            else
            {
                this.BrightnessSlider.IsEnabled = false;
                this.gridBrightnessLabels.IsEnabled = false;
            }
        }

        /// <summary>
        /// Sends the new on/off state with the slider's current value, then updates the model and
        /// enables or disables the slider to match.
        /// </summary>
        private void btnBrightnessToggle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                (this.DataContext as BrightnessModel).IsAnimation = true;
                LedBrightness obj = new LedBrightness();
                obj.Device = UtilityFunctions.ConvertDevice(objDevice);
                // A null IsChecked converts to false, so State is 1 only when the toggle is
                // checked and 0 otherwise.
                obj.State = (uint)(Convert.ToBoolean(btnBrightnessToggle.IsChecked) ? 1 : 0);
                // This cast truncates, so a slider value of 42.6 is sent as 42.
                obj.Brightness = (uint)this.BrightnessSlider.Value;
                obj.Profile = GetSetProfile;
                objBrightnessClient.Set(obj);
                (this.DataContext as BrightnessModel).IsBrightnessEnabled = (bool)btnBrightnessToggle.IsChecked;
                if ((bool)btnBrightnessToggle.IsChecked)
                {
                    this.BrightnessSlider.IsEnabled = true;
                    this.gridBrightnessLabels.IsEnabled = true;
                }
                else
                {
                    this.BrightnessSlider.IsEnabled = false;
                    this.gridBrightnessLabels.IsEnabled = false;
                }
            }
            catch(Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Stack Trace: "
                                                    + Environment.NewLine + ex.StackTrace.ToString());
            }
        }
        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            dragStarted = true;
        }
        
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Sends only for user-driven changes that occur outside a drag; drags are sent once on
            // completion.
            if (!dragStarted && _isUiCall)
            {
                // ledGetter is non-null only after a successful load, so nothing is sent before
                // the device has been read.
                if (objBrightnessClient != null && ledGetter != null)
                {
                    try
                    {
                        LedBrightness obj = new LedBrightness();
                        obj.Device = UtilityFunctions.ConvertDevice(objDevice);
                        // Convert.ToUInt32 rounds to the nearest integer, so 42.6 is sent as 43,
                        // unlike the truncating cast in the toggle handler.
                        obj.Brightness = Convert.ToUInt32(((Slider)sender).Value);
                        obj.State = (uint)(Convert.ToBoolean(btnBrightnessToggle.IsChecked) ? 1 : 0);
                        obj.Profile = GetSetProfile;
                        objBrightnessClient.Set(obj);
                    }
                    catch(Exception ex)
                    {
                        RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Stack Trace: "
                                                    + Environment.NewLine + ex.StackTrace.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Sends the final slider value once the drag ends, then re-enables per-change sends.
        /// </summary>
        private void Slider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            try
            {
                LedBrightness obj = new LedBrightness();
                obj.Device = UtilityFunctions.ConvertDevice(objDevice);
                obj.Brightness = Convert.ToUInt32(((Slider)sender).Value);
                obj.State = (uint)(Convert.ToBoolean(btnBrightnessToggle.IsChecked) ? 1 : 0);
                obj.Profile = GetSetProfile;
                objBrightnessClient.Set(obj);
                // Reached only if Set did not throw; after an exception the flag stays true and
                // ValueChanged keeps suppressing sends.
                dragStarted = false;
            }
            catch(Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Stack Trace: "
                                                    + Environment.NewLine + ex.StackTrace.ToString());
            }
        }

		private void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
		}

        /// <summary>
        /// Merges the string resources for the current culture into this control; with an empty
        /// culture, or if loading fails, the control keeps the resources it already had.
        /// </summary>
        private void SetLanguageDictionary()
        {
            try
            {
                string language_key = ApplicationSetting.GetApplicationSettingInstance().CurrentCulture;

                if (!string.IsNullOrEmpty(language_key))
                {
                    string s = @"pack://application:,,,/" + "Ixtelin.Synapse3.CommonControls" + ";component/" +
                        "Strings/StringResources." + language_key + ".xaml";
                    var rd = new ResourceDictionary();
                    rd.Source = new Uri(s, UriKind.Absolute);
                    this.Resources.MergedDictionaries.Add(rd);
                }
            }
            catch(Exception)
            {
                
            }
        }
        private void HelpBtn_Click(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Opens the help tooltip to the right of the help button while the pointer is over it.
        /// </summary>
        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Right;
        }

        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = false;
        }

        /// <summary>
        /// Reopens the tooltip on release, in case a click closed it while the pointer is still
        /// over the button.
        /// </summary>
        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Right;
        }
    }
}
