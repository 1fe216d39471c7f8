/*
 * Runs the main window of a clock radio. One DispatcherTimer redraws the time every second and
 * checks the alarm, a second counts down the sleep timer, and a third restarts the alarm sound
 * each time it finishes. Ten station buttons each hold a caption and a link, which load in the
 * embedded WebBrowser; the config handlers edit them through a RadioAssign dialog. Captions,
 * links, the alarm sound path and a setup flag are read and written through StructureWriter, with
 * the working directory switched to the ProgramData folder around each access and then restored.
 * The DisplayTime, DisplayAlarm and DisplaySleep flags decide which mode owns the clock faces, and
 * isDirty marks changes that are written out on exit.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Resources;

namespace WPFTtest
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Its Volume is read at startup into InitialVolume, set from the volume bar, and put back
        /// to InitialVolume when the alarm rings and when the program exits.
        /// </summary>
        SoundDevice Speaker = new SoundDevice(DeviceTypes.Wave);
        MyRegistryClass MClass = new MyRegistryClass();
        /// <summary>
        /// Default alarm sound path. It is replaced by the path read from the data file when one
        /// exists, and by the path chosen in the setup or Audio dialogs.
        /// </summary>
        string AlarmSound = @"C:\WINDOWS\Media\ding.wav";
        /// <summary>
        /// Captured at construction, so every later restore returns to the working directory the
        /// program started in.
        /// </summary>
        String DirectoryString = Directory.GetCurrentDirectory();
        /// <summary>
        /// Folder that holds the data file. The constructor creates it on first run, and each read
        /// or write makes it the current directory for the duration of the access.
        /// </summary>
        String ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MDRSoftware\TravelClock";
        /// <summary>
        /// The sound the alarm plays, built from AlarmSound when the data file is read and again
        /// wherever a new sound is chosen (the FirstTime and Audio dialogs).
        /// </summary>
        Uri AlarmFile;
        /// <summary>
        /// Start position for alarm playback. It stays TimeSpan.Zero, so each replay starts from
        /// the beginning of the sound.
        /// </summary>
        TimeSpan ts;

        /// <summary>
        /// All three timers tick every second on the UI thread, so their handlers can touch the
        /// controls directly.
        /// </summary>
        DispatcherTimer ClockTimer = new DispatcherTimer();
        DispatcherTimer SleepTimer = new DispatcherTimer();
        DispatcherTimer AlarmPlayTimer = new DispatcherTimer();
        Error ErrorWindow = new Error();
        DiagForm DiagDisplay = new DiagForm();

        /// <summary>
        /// Setup flag kept beside the data file's copy. "0" makes Window_Loaded run first-time
        /// setup; the setup and LoadConf paths set it to "1".
        /// </summary>
        string Setup;
        /// <summary>
        /// Volume level to return to. The alarm restores it before ringing so the alarm is heard at
        /// the startup level, and the exit paths restore it as well.
        /// </summary>
        ushort InitialVolume;

        /// <summary>
        /// Background the station and toggle buttons return to when they are not highlighted. It is
        /// taken from Radio1Button before any button is recolored.
        /// </summary>
        public Brush myDefaultColor;
        /// <summary>
        /// Set by any change to stations or the alarm sound. ExitProgram and Window_Closed save the
        /// data file only when it is true.
        /// </summary>
        public bool isDirty;
        public bool DisplayTime;
        public bool DisplayAlarm;
        public bool DisplaySleep;
        public bool AlarmEnabled;
        /// <summary>
        /// AlarmRinging stops the alarm from restarting on every tick of the matching minute.
        /// AlarmPlaying tells LoopTimer whether the sound must be started again.
        /// </summary>
        public bool AlarmRinging;
        public bool AlarmPlaying;
        public bool SleepEnabled;

        /// <summary>
        /// Alarm or sleep time kept as text. Hour is compared against the unpadded 12-hour value,
        /// and Tens and Minutes are single digits joined to form the two-digit minute, for example
        /// "0" and "5" give "05".
        /// </summary>
        public struct AlarmTimingInfo
        {
            public string Hour;
            public string Tens;
            public string Minutes;
            public bool AM;
        }

        AlarmTimingInfo AlarmSetting = new AlarmTimingInfo();
        AlarmTimingInfo SleepSetting = new AlarmTimingInfo();
        /// <summary>
        /// Sleep countdown held as minutes and seconds. SleepTicked lowers SleepSec and borrows
        /// from SleepMin, and SleepMinutes holds the zero-padded minute text for the face.
        /// </summary>
        int SleepMin;
        int SleepSec;
        string SleepMinutes;

        /// <summary>
        /// Holds FStruct, the in-memory copy of the data file's fields, which the read, write and
        /// setup paths share.
        /// </summary>
        StructureWriter F = new StructureWriter();

        public MainWindow()
        {
            // Must run first, because every step below reads or writes controls declared in XAML.
            InitializeComponent();

            //***********************************************
            // Get the volume setting
            //***********************************************
            GetInitialVolume();
            // The range is set before Value, so the current system volume fits inside the bar's
            // range when it is assigned.
            VolumeBar.Maximum = NativeMethods.MAX_VOLUME;
            VolumeBar.Minimum = NativeMethods.MIN_VOLUME;
            InitialVolume = Speaker.Volume;
            VolumeBar.Value = InitialVolume;

            //***********************************************
            // Setup the display timers
            //***********************************************
            myDefaultColor = Radio1Button.Background;
            // Default alarm of 7:00 AM, stored as Hour "7", Tens "0", Minutes "0".
            AlarmSetting.Hour = "7";
            AlarmSetting.Tens = "0";
            AlarmSetting.Minutes = "0";
            AlarmSetting.AM = true;
            // Default sleep countdown of 59 minutes 0 seconds, used until the sleep dialog sets
            // another value.
            SleepMin = 59;
            SleepSec = 0;

            // Gives each station button its slot number from 1 to 10, matching its name.
            Radio1Button.number = 1;
            Radio2Button.number = 2;
            Radio3Button.number = 3;
            Radio4Button.number = 4;
            Radio5Button.number = 5;
            Radio6Button.number = 6;
            Radio7Button.number = 7;
            Radio8Button.number = 8;
            Radio9Button.number = 9;
            Radio10Button.number = 10;

            // The data file is looked up relative to the current directory, so ProgramData is made
            // current first. On first run it does not exist yet, so it is created and then made
            // current.
            try
            {
                Directory.SetCurrentDirectory(ProgramData);
            }
            catch (DirectoryNotFoundException)
            {
                Directory.CreateDirectory(ProgramData);
                Directory.SetCurrentDirectory(ProgramData);
            }
            //***********************************************
            // Get the radio button settings from the
            // data file
            //***********************************************
            if (F.DataFileExists())
            {
                // Fills F.FStruct from disk. The captions, links, sound path and setup flag are
                // then copied into the buttons and fields.
                F.readafile();

                Radio1Button.Content = F.FStruct.Button1Caption;
                Radio2Button.Content = F.FStruct.Button2Caption;
                Radio3Button.Content = F.FStruct.Button3Caption;
                Radio4Button.Content = F.FStruct.Button4Caption;
                Radio5Button.Content = F.FStruct.Button5Caption;
                Radio6Button.Content = F.FStruct.Button6Caption;
                Radio7Button.Content = F.FStruct.Button7Caption;
                Radio8Button.Content = F.FStruct.Button8Caption;
                Radio9Button.Content = F.FStruct.Button9Caption;
                Radio10Button.Content = F.FStruct.Button10Caption;
                Radio1Button.urlname = F.FStruct.Button1Link;
                Radio2Button.urlname = F.FStruct.Button2Link;
                Radio3Button.urlname = F.FStruct.Button3Link;
                Radio4Button.urlname = F.FStruct.Button4Link;
                Radio5Button.urlname = F.FStruct.Button5Link;
                Radio6Button.urlname = F.FStruct.Button6Link;
                Radio7Button.urlname = F.FStruct.Button7Link;
                Radio8Button.urlname = F.FStruct.Button8Link;
                Radio9Button.urlname = F.FStruct.Button9Link;
                Radio10Button.urlname = F.FStruct.Button10Link;
                AlarmSound = F.FStruct.AlarmSound;
                Setup = F.FStruct.Setup;
                // The Uri is built from the stored path, so the file's path must be absolute for
                // this to succeed.
                AlarmFile = new Uri(F.FStruct.AlarmSound);

                // Returns to the startup directory. RebuildDataFile below does the same switch and
                // restore on its own.
                Directory.SetCurrentDirectory(DirectoryString);
            }
            //***********************************************
            // If the data file does not exist, then create
            // a new one 
            //***********************************************
            else
            {
                // Writes a fresh file from the XAML captions with Setup "0". This leaves
                // F.FStruct.Setup at "0", so Window_Loaded then opens the first-time setup dialog.
                RebuildDataFile();
            }
            // Cleared even after a rebuild, so only later user changes count as unsaved.
            isDirty = false;

            // Starts in Time mode with the alarm and sleep timer off and nothing playing.
            DisplayTime = true;
            DisplayAlarm = false;
            DisplaySleep = false;
            AlarmEnabled = false;
            AlarmRinging = false;
            AlarmPlaying = false;
            SleepEnabled = false;
            ts = TimeSpan.Zero;

            //***********************************************
            // Configure the timer
            //***********************************************

            ClockTimer.Tick += new EventHandler(ClockTimer_Ticked);
            // One-second ticks. The clock starts now, while the sleep timer stays idle until the
            // sleep toggle is turned on.
            ClockTimer.Interval = new TimeSpan(0, 0, 1);
            ClockTimer.Start();

            SleepTimer.Tick += new EventHandler(SleepTimer_Ticked);
            SleepTimer.Interval = new TimeSpan(0, 0, 1);
            SleepTimer.Stop();
            //***********************************************
            // Initialize the Time to be selected by default
            //***********************************************

            TimeButton.IsChecked = true;

            // The alarm replay timer also stays stopped until AdvanceClock finds an alarm match.
            AlarmPlayTimer.Tick += new EventHandler(AlarmPlayTimer_Ticked);
            AlarmPlayTimer.Interval = new TimeSpan(0, 0, 1);
            AlarmPlayTimer.Stop();
        }

        //********************************************
        // Setup the registry timing
        //*********************************************
        public void SetupRegSystem()
        {
            // Registry-backed version of first-time setup. When MClass.Setup is "0" it asks for a
            // sound through FirstTime, stores the chosen file name and marks setup done.
            if (MClass.Setup.Equals("0"))
            {

                FirstTime Conf1 = new FirstTime(MClass.AlarmSound, true);

                Conf1.Owner = this;
                Conf1.ShowDialog();
                MClass.AlarmSound = Conf1.GetFileName();
                MClass.Setup = "1";

                isDirty = true;
            }
        }

        //********************************************
        // Setup the file timing
        //*********************************************

        public void SetupFSystem()
        {
            // Runs the dialog only while the file's Setup flag is "0". The chosen path is stored
            // in both the field and FStruct, and AlarmFile is rebuilt from it, so a later save and
            // the next ring both use it.
            if (F.FStruct.Setup.Equals("0"))
            {
                FirstTime Conf1 = new FirstTime(F.FStruct.AlarmSound, true);

                Conf1.Owner = this;
                Conf1.ShowDialog();
                AlarmSound = F.FStruct.AlarmSound = Conf1.GetFileName();
                Setup = F.FStruct.Setup = "1";
                AlarmFile = new Uri(AlarmSound);
                isDirty = true;
            }
        }

        /// <summary>
        /// First-time setup sets the dialog's Owner, which WPF allows only once this window is shown.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetupFSystem();
        }

        //********************************************
        // Setup the clock timer
        //*********************************************
        private void ClockTimer_Ticked(Object sender, EventArgs e)
        {

            //**********************************************
            // Initialize the get the clock
            //**********************************************
            AdvanceClock();
            // Makes WPF re-evaluate command CanExecute states after state that may change them has
            // been updated.
            CommandManager.InvalidateRequerySuggested();
        }

        private void SleepTimer_Ticked(object sender, EventArgs e)
        {
            SleepTicked();
            CommandManager.InvalidateRequerySuggested();
        }

        private void AlarmPlayTimer_Ticked(object sender, EventArgs e)
        {
            LoopTimer();
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Called each second while the alarm is ringing. When the sound is not playing it reloads
        /// AlarmFile at position ts and plays it. MediaEnded clears AlarmPlaying, so the sound
        /// repeats within about a second of ending.
        /// </summary>
        private void LoopTimer()
        {
            if (AlarmPlaying == false)
            {
                AlarmPlayer.Source = AlarmFile;
                AlarmPlayer.Position = ts;
                AlarmPlayer.Play();
                AlarmPlaying = true;
            }

        }

        /// <summary>
        /// Redraws the clock in 12-hour form and starts the alarm when the hour, minute and AM/PM
        /// text all match the setting. It runs in every display mode, but draws the faces only in
        /// Time mode, so the Alarm and Sleep modes keep their own text on them.
        /// </summary>
        private void AdvanceClock()
        {
            // The formatted values stay local; only the faces and the alarm state are changed.
            int hours;
            int minutes;
            int seconds;
            string getmin, AlarmMin;
            string gethours, AlarmHour;
            string getseconds;
            string ampm;

            DateTime CurrentTime;

            //******************************************
            // Get the time base information
            //******************************************
            CurrentTime = DateTime.Now;
            hours = CurrentTime.Hour;
            minutes = CurrentTime.Minute;
            seconds = CurrentTime.Second;

            // Converts 24-hour time to 12-hour time. For example 0 becomes 12 AM, 12 becomes 12 PM
            // and 13 becomes 1 PM. ampm is then read below for the alarm comparison.
            switch (hours)
            {
                case 0:
                    hours = 12;
                    ampm = "AM";
                    break;
                case 12:
                    hours = 12;
                    ampm = "PM";
                    break;
                default:
                    if (hours > 12)
                    {
                        hours = hours - 12;
                        ampm = "PM";
                    }
                    else
                        ampm = "AM";
                    break;
            }


            // The hour is not zero-padded, so 7 o'clock gives "7", and AlarmSetting.Hour must hold
            // "7" rather than "07" to match.
            gethours = hours.ToString();

            // Minutes are padded to two digits so they compare equal to Tens plus Minutes. Five
            // past the hour gives "05".
            if (minutes < 10)
                getmin = "0" + (minutes).ToString();
            else
                getmin = (minutes).ToString();

            if (seconds < 10)
                getseconds = "0" + (seconds).ToString();
            else
                getseconds = (seconds).ToString();

            // Only Time mode writes the current time to the faces.
            if (DisplayTime == true)
            {
                SecondsFace.Text = getseconds;
                MinutesFace.Text = getmin;
                HourFace.Text = gethours;
                AMPMBox.Text = ampm;
            }

            if (AlarmEnabled == true)
            {
                // Worked case: at 7:05 AM, getmin is "05", gethours is "7" and ampm is "AM". An
                // alarm of Hour "7", Tens "0", Minutes "5" and AM true passes all three checks
                // below.
                AlarmMin = AlarmSetting.Tens + AlarmSetting.Minutes;
                AlarmHour = AlarmSetting.Hour;

                if (getmin.Equals(AlarmMin))
                {
                    if (gethours.Equals(AlarmHour))
                    {
                        if ((ampm.Equals("AM") && AlarmSetting.AM == true)||
                            (ampm.Equals("PM") && AlarmSetting.AM == false))
                        {
                            // The match stays true for the whole minute, about 60 ticks.
                            // AlarmRinging makes only the first of those ticks start the alarm.
                            if (AlarmRinging == false)
                            {
                                try
                                {

                                    // Puts the system volume back to its startup level and the
                                    // player at full volume, and moves the bar to match, before
                                    // the sound starts.
                                    Speaker.Volume = InitialVolume;
                                    VolumeBar.Value = Speaker.Volume;
                                    AlarmPlayer.Volume = 1;

                                    // Silences any playing station by loading about:blank before
                                    // the alarm starts.
                                    RadioOffButtonPressed();
                                    AlarmRinging = true;
                                    // Ringing is driven by the replay timer, which calls LoopTimer
                                    // every second until the alarm toggle is switched off.
                                    AlarmPlayTimer.Start();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                }

            }

        }

        private void URLErrorWindow()
        {
            // Shows the shared Error window as a modal dialog. The station click handlers call it
            // when loading a station throws.
            ErrorWindow.ShowDialog();
        }


        //*********************************************
        // Operation of the Station Buttons 
        //*********************************************
        private void ResetRadioColors()
        {
            Radio1Button.Background = myDefaultColor;
            Radio2Button.Background = myDefaultColor;
            Radio3Button.Background = myDefaultColor;
            Radio4Button.Background = myDefaultColor;
            Radio5Button.Background = myDefaultColor;
            Radio6Button.Background = myDefaultColor;
            Radio7Button.Background = myDefaultColor;
            Radio8Button.Background = myDefaultColor;
            Radio9Button.Background = myDefaultColor;
            Radio10Button.Background = myDefaultColor;
        }

        /// <summary>
        /// Clears every highlight, then marks button x in light green. A value outside 1 to 10
        /// leaves all buttons at the default color.
        /// </summary>
        private void RadioSelected(int x)
        {
            ResetRadioColors();

            switch (x)
            {
                case 1:
                    Radio1Button.Background = Brushes.LightGreen;
                    break;
                case 2:
                    Radio2Button.Background = Brushes.LightGreen;
                    break;
                case 3:
                    Radio3Button.Background = Brushes.LightGreen;
                    break;
                case 4:
                    Radio4Button.Background = Brushes.LightGreen;
                    break;
                case 5:
                    Radio5Button.Background = Brushes.LightGreen;
                    break;
                case 6:
                    Radio6Button.Background = Brushes.LightGreen;
                    break;
                case 7:
                    Radio7Button.Background = Brushes.LightGreen;
                    break;
                case 8:
                    Radio8Button.Background = Brushes.LightGreen;
                    break;
                case 9:
                    Radio9Button.Background = Brushes.LightGreen;
                    break;
                case 10:
                    Radio10Button.Background = Brushes.LightGreen;
                    break;
            }

        }

        /// <summary>
        /// Shows the caption in ChannelWindow, navigates to the stored link, then highlights the
        /// button. If anything throws, the remaining steps are skipped, so the button is not
        /// highlighted, and the error window opens. Buttons 2 to 10 below work the same way.
        /// </summary>
        private void Radio1ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio1Button.Content;
                webBrowser1.Navigate(Radio1Button.urlname);
                RadioSelected(1);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio2ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio2Button.Content;
                webBrowser1.Navigate(Radio2Button.urlname);
                RadioSelected(2);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio3ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio3Button.Content;
                webBrowser1.Navigate(Radio3Button.urlname);
                RadioSelected(3);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio4ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio4Button.Content;
                webBrowser1.Navigate(Radio4Button.urlname);
                RadioSelected(4);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio5ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio5Button.Content;
                webBrowser1.Navigate(Radio5Button.urlname);
                RadioSelected(5);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio6ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio6Button.Content;
                webBrowser1.Navigate(Radio6Button.urlname);
                RadioSelected(6);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio7ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio7Button.Content;
                webBrowser1.Navigate(Radio7Button.urlname);
                RadioSelected(7);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void Radio8ButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio8Button.Content;
                webBrowser1.Navigate(Radio8Button.urlname);
                RadioSelected(8);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void RadioButton9Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio9Button.Content;
                webBrowser1.Navigate(Radio9Button.urlname);
                RadioSelected(9);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        private void RadioButton10Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ChannelWindow.Text = (string)Radio10Button.Content;
                webBrowser1.Navigate(Radio10Button.urlname);
                RadioSelected(10);
            }
            catch
            {
                URLErrorWindow();
            }
        }

        /// <summary>
        /// Stops the station by navigating to about:blank, clears the channel text, blacks out the
        /// load indicator and removes the station highlight.
        /// </summary>
        private void RadioOffButtonPressed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Navigating to about:blank stops the stream. The Navigated handler then sees
                // about:blank and clears the status text.
                webBrowser1.Navigate("about:blank");

            }
            catch
            {
            }

            ChannelWindow.Text = "";
            LoadButton.Background = Brushes.Black;
            ResetRadioColors();
        }

        /// <summary>
        /// Parameterless form of the same steps, called when the alarm starts ringing and when the
        /// sleep countdown ends.
        /// </summary>
        private void RadioOffButtonPressed()
        {
            try
            {
                webBrowser1.Navigate("about:blank");
            }
            catch
            {
            }

            ChannelWindow.Text = "";
            LoadButton.Background = Brushes.Black;
            ResetRadioColors();
        }

        /// <summary>
        /// Stores the current system volume as the level to restore later.
        /// </summary>
        private void GetInitialVolume()
        {
            InitialVolume = Speaker.Volume;
        }

        /// <summary>
        /// Moves the volume bar to the current system volume.
        /// </summary>
        private void GetVolume()
        {
            VolumeBar.Value = Speaker.Volume;
        }

        private void VolumeBar_ValueChanged(object sender, EventArgs e)
        {

            // The slider value is a double, and the cast to ushort drops the fraction, so 37.9
            // becomes 37.
            Speaker.Volume = (ushort)VolumeBar.Value;
        }

        private void ValueChanged(object sender, RoutedPropertyChangedEventArgs<System.Double> e)
        {

            Speaker.Volume = (ushort)VolumeBar.Value;
        }

        /// <summary>
        /// Yellow indicator and a status message while a page is loading.
        /// </summary>
        private void Navigating(object sender, NavigatingCancelEventArgs e)
        {
            LoadButton.Background = Brushes.Yellow;
            URLStatus.Content = "Navigating.....";
        }

        /// <summary>
        /// Green indicator once navigation completes. The status shows the page address, or stays
        /// empty for the blank page used to turn the radio off.
        /// </summary>
        private void webBrowser1_Navigated(object sender, NavigationEventArgs e)
        {
            LoadButton.Background = Brushes.Green;
            if (webBrowser1.Source.ToString() != "about:blank")
                URLStatus.Content = webBrowser1.Source.ToString();
            else
                URLStatus.Content = "";
            // Applied after every navigation, so a newly loaded page gets the setting too.
            HideScriptErrors(webBrowser1, true);
        }

        /// <summary>
        /// Reaches the WebBrowser's private ActiveX object through reflection and sets its COM
        /// Silent property, which suppresses script error dialogs. It returns without effect when
        /// the private field is missing or the object has not been created yet.
        /// </summary>
        public void HideScriptErrors(WebBrowser wb, bool Hide)
        {
            var fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fiComWebBrowser == null) return;
            var objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null) return;
            objComWebBrowser.GetType().InvokeMember("Silent",
                System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { Hide });
        }

        private void AlarmButtonPressed(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Light green indicator when the page has finished loading.
        /// </summary>
        private void webpage_loaded(object sender, NavigationEventArgs e)
        {
            LoadButton.Background = Brushes.LightGreen;
        }

        /// <summary>
        /// Click handler for the config command. It runs the same dialog as a right-click on
        /// station button 1.
        /// </summary>
        private void ConfigButton1(object sender, RoutedEventArgs e)
        {
            ConfigButton1();
        }

        /// <summary>
        /// Opens RadioAssign pre-filled with button 1's caption and link. A true or null result
        /// copies the dialog's name and link back and marks the settings dirty; only false discards
        /// them. Slots 2 and 4 to 10 behave the same way.
        /// </summary>
        private void ConfigButton1()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio1Button.Content.ToString();
            RadioConf.URLBox.Text = Radio1Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio1Button.Content = RadioConf.buttonname;
                Radio1Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton2(object sender, RoutedEventArgs e)
        {
            ConfigButton2();
        }

        private void ConfigButton2()
        {
            RadioAssign RadioConf = new RadioAssign();

            RadioConf.Owner = this;
            RadioConf.CallLetterBox.Text = Radio2Button.Content.ToString();
            RadioConf.URLBox.Text = Radio2Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio2Button.Content = RadioConf.buttonname;
                Radio2Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton3(object sender, RoutedEventArgs e)
        {
            ConfigButton3();
        }

        /// <summary>
        /// Slot 3 reads the result from DialogResult after the dialog closes and applies the
        /// changes only when it is true, so a null result also leaves the button unchanged. No
        /// Owner is set for this dialog.
        /// </summary>
        private void ConfigButton3()
        {
            RadioAssign RadioConf = new RadioAssign();
            RadioConf.CallLetterBox.Text = Radio3Button.Content.ToString();
            RadioConf.URLBox.Text = Radio3Button.urlname;

            RadioConf.ShowDialog();

            bool? LocalResult = RadioConf.DialogResult;

            if (LocalResult == true && (LocalResult != null))
            {

                Radio3Button.Content = RadioConf.buttonname;
                Radio3Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton4(object sender, RoutedEventArgs e)
        {
            ConfigButton4();
        }

        private void ConfigButton4()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio4Button.Content.ToString();
            RadioConf.URLBox.Text = Radio4Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio4Button.Content = RadioConf.buttonname;
                Radio4Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton5(object sender, RoutedEventArgs e)
        {
            ConfigButton5();
        }

        private void ConfigButton5()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio5Button.Content.ToString();
            RadioConf.URLBox.Text = Radio5Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio5Button.Content = RadioConf.buttonname;
                Radio5Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton6(object sender, RoutedEventArgs e)
        {
            ConfigButton6();
        }

        private void ConfigButton6()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio6Button.Content.ToString();
            RadioConf.URLBox.Text = Radio6Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio6Button.Content = RadioConf.buttonname;
                Radio6Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton7(object sender, RoutedEventArgs e)
        {
            ConfigButton7();
        }

        private void ConfigButton7()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio7Button.Content.ToString();
            RadioConf.URLBox.Text = Radio7Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio7Button.Content = RadioConf.buttonname;
                Radio7Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton8(object sender, RoutedEventArgs e)
        {
            ConfigButton8();
        }

        private void ConfigButton8()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio8Button.Content.ToString();
            RadioConf.URLBox.Text = Radio8Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio8Button.Content = RadioConf.buttonname;
                Radio8Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton9(object sender, RoutedEventArgs e)
        {
            ConfigButton9();
        }

        private void ConfigButton9()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio9Button.Content.ToString();
            RadioConf.URLBox.Text = Radio9Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio9Button.Content = RadioConf.buttonname;
                Radio9Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        private void ConfigButton10(object sender, RoutedEventArgs e)
        {
            ConfigButton10();
        }

        private void ConfigButton10()
        {
            RadioAssign RadioConf = new RadioAssign();


            RadioConf.Owner = this;

            RadioConf.CallLetterBox.Text = Radio10Button.Content.ToString();
            RadioConf.URLBox.Text = Radio10Button.urlname;

            bool? LocalResult = RadioConf.ShowDialog();

            if (LocalResult == true || (LocalResult == null))
            {
                Radio10Button.Content = RadioConf.buttonname;
                Radio10Button.urlname = RadioConf.urlname;
                isDirty = true;
            }
        }

        /// <summary>
        /// Right-click handlers route each button to the same config dialog as its config handler.
        /// </summary>
        private void Button1RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton1();
        }

        private void Button2RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton2();
        }


        private void Button3RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton3();
        }

        private void Button4RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton4();
        }


        private void Button5RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton5();
        }

        private void Button6RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton6();
        }


        private void Button7RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton7();
        }

        private void Button8RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton8();
        }

        private void Button9RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton9();
        }

        private void Button10RightClick(object sender, MouseButtonEventArgs e)
        {
            ConfigButton10();
        }

        /// <summary>
        /// Copies all captions, links, the alarm sound path and the setup flag into F.FStruct,
        /// writes the file from within ProgramData, then restores the startup directory.
        /// </summary>
        private void writedatafile()
        {
            Directory.SetCurrentDirectory(ProgramData);

            F.FStruct.Button1Caption = Radio1Button.Content.ToString();
            F.FStruct.Button2Caption = Radio2Button.Content.ToString();
            F.FStruct.Button3Caption = Radio3Button.Content.ToString();
            F.FStruct.Button4Caption = Radio4Button.Content.ToString();
            F.FStruct.Button5Caption = Radio5Button.Content.ToString();
            F.FStruct.Button6Caption = Radio6Button.Content.ToString();
            F.FStruct.Button7Caption = Radio7Button.Content.ToString();
            F.FStruct.Button8Caption = Radio8Button.Content.ToString();
            F.FStruct.Button9Caption = Radio9Button.Content.ToString();
            F.FStruct.Button10Caption = Radio10Button.Content.ToString();

            F.FStruct.Button1Link = Radio1Button.urlname;
            F.FStruct.Button2Link = Radio2Button.urlname;
            F.FStruct.Button3Link = Radio3Button.urlname;
            F.FStruct.Button4Link = Radio4Button.urlname;
            F.FStruct.Button5Link = Radio5Button.urlname;
            F.FStruct.Button6Link = Radio6Button.urlname;
            F.FStruct.Button7Link = Radio7Button.urlname;
            F.FStruct.Button8Link = Radio8Button.urlname;
            F.FStruct.Button9Link = Radio9Button.urlname;
            F.FStruct.Button10Link = Radio10Button.urlname;

            F.FStruct.AlarmSound = this.AlarmSound;
            F.FStruct.Setup = this.Setup;

            F.writeafile();
            Directory.SetCurrentDirectory(DirectoryString);
        }

        /// <summary>
        /// Used when no data file exists. It writes the current captions and the sound path, forces
        /// Setup to "0" and copies no links, so the next load sees first-time setup still pending.
        /// </summary>
        private void RebuildDataFile()
        {
            Directory.SetCurrentDirectory(ProgramData);

            F.FStruct.Button1Caption = Radio1Button.Content.ToString();
            F.FStruct.Button2Caption = Radio2Button.Content.ToString();
            F.FStruct.Button3Caption = Radio3Button.Content.ToString();
            F.FStruct.Button4Caption = Radio4Button.Content.ToString();
            F.FStruct.Button5Caption = Radio5Button.Content.ToString();
            F.FStruct.Button6Caption = Radio6Button.Content.ToString();
            F.FStruct.Button7Caption = Radio7Button.Content.ToString();
            F.FStruct.Button8Caption = Radio8Button.Content.ToString();
            F.FStruct.Button9Caption = Radio9Button.Content.ToString();
            F.FStruct.Button10Caption = Radio10Button.Content.ToString();

            F.FStruct.AlarmSound = this.AlarmSound;
            F.FStruct.Setup = "0";

            F.writeafile();
            Directory.SetCurrentDirectory(DirectoryString);
        }

        /// <summary>
        /// Returns the faces to the live clock.
        /// </summary>
        private void TimeClicked(object sender, RoutedEventArgs e)
        {
            DisplayTime = true;
            DisplayAlarm = false;
            DisplaySleep = false;
            // The clock runs in every mode, so the time is back on the faces at its next tick.
            ClockTimer.Start();
        }

        /// <summary>
        /// Opens TimeSetWindow with the current alarm. A true result copies the hour, tens and
        /// minutes text, and sets AM from the AM radio; an unchecked or null AM radio means PM.
        /// Alarm mode is then shown whether or not the dialog was confirmed.
        /// </summary>
        private void AlarmClicked(object sender, RoutedEventArgs e)
        {
            TimeSetWindow SettingWin = new TimeSetWindow(AlarmSetting);
            SettingWin.Owner = this;

            bool? LocalResult = SettingWin.ShowDialog();

            if ((LocalResult == true && (LocalResult != null)))
            {
                AlarmSetting.Hour = SettingWin.HourBox.Text;
                AlarmSetting.Tens = SettingWin.TensBox.Text;
                AlarmSetting.Minutes = SettingWin.MinutesBox.Text;

                bool? LocalAM = SettingWin.AMButton.IsChecked;


                if ((LocalAM == true && (LocalAM != null)))
                {
                    AlarmSetting.AM = true;
                }
                else
                {
                    AlarmSetting.AM = false;
                }
            }

            DisplayTime = false;
            DisplayAlarm = true;
            DisplaySleep = false;

            // The clock keeps running, so the alarm is still checked, but leaves the faces to the
            // alarm time while this mode is shown.

            HourFace.Text = AlarmSetting.Hour;
            // Shows the alarm time on the faces, for example Hour "7" with Tens "0" and Minutes
            // "5" gives 7 : 05 : 00 AM.
            MinutesFace.Text = AlarmSetting.Tens + AlarmSetting.Minutes;
            SecondsFace.Text = "00";
            if (AlarmSetting.AM == true)
                AMPMBox.Text = "AM";
            else
                AMPMBox.Text = "PM";
        }

        /// <summary>
        /// Switches the faces to the sleep countdown. The dialog opens only while the countdown is
        /// not running; otherwise the current remaining time is shown as it stands.
        /// </summary>
        private void SleepClicked(object sender, RoutedEventArgs e)
        {
            DisplayTime = false;
            DisplayAlarm = false;
            DisplaySleep = true;
            SleepButton.IsChecked = true;

            if (SleepEnabled == false)
            {
                // Reuses the time dialog with the hour, AM/PM and related labels hidden, so only
                // the tens and minutes digits can be set.
                TimeSetWindow SettingWin = new TimeSetWindow(SleepSetting);

                SettingWin.Title = "Set The Sleep Timer";
                SettingWin.HourBox.IsEnabled = false;
                SettingWin.HourBox.Visibility = Visibility.Hidden;
                SettingWin.AMButton.IsEnabled = false;
                SettingWin.AMButton.Visibility = Visibility.Hidden;
                SettingWin.PMButton.IsEnabled = false;
                SettingWin.PMButton.Visibility = Visibility.Hidden;
                SettingWin.label4.Content = "Set the Sleep Time";
                SettingWin.groupBox1.Visibility = Visibility.Hidden;
                SettingWin.label2.Visibility = Visibility.Hidden;

                SettingWin.Owner = this;

                bool? LocalResult = SettingWin.ShowDialog();

                if ((LocalResult == true && (LocalResult != null)))
                {
                    SleepSetting.Tens = SettingWin.TensBox.Text;
                    SleepSetting.Minutes = SettingWin.MinutesBox.Text;

                    // Total minutes are the tens digit times ten plus the minutes digit. Tens "4"
                    // and Minutes "5" give 45 minutes and 0 seconds.
                    SleepMin = (Convert.ToInt16(SleepSetting.Tens) * 10) + Convert.ToInt16(SleepSetting.Minutes);
                    SleepSec = 0;

                    HourFace.Text = "00";
                    MinutesFace.Text = (SleepMin).ToString();
                    SecondsFace.Text = (SleepSec).ToString();
                }
                else
                {
                    // Cancelling resets the countdown to the 59-minute default.
                    SleepMin = 59;
                    SleepSec = 0;
                }
            }
            // Adding a char to a string concatenates them, so 7 minutes becomes "07" and 45 stays
            // "45". The seconds are padded the same way.
            if (SleepMin > 9)
                SleepMinutes = (SleepMin).ToString();
            else
                SleepMinutes = '0' + (SleepMin).ToString();

            if (SleepSec > 9)
                SecondsFace.Text = (SleepSec).ToString();
            else
                SecondsFace.Text = '0' + (SleepSec).ToString();


            // The hour face shows "00" and the AM/PM box is cleared, since the countdown has no
            // hour.
            HourFace.Text = "00";
            MinutesFace.Text = SleepMinutes;
            AMPMBox.Text = "";


        }

        private void AlarmToggleClicked(object sender, RoutedEventArgs e)
        {
            // Switching off clears AlarmRinging, so that the next match can ring again, and stops
            // both the repeat timer and the sound. A stopped sound raises no MediaEnded, so
            // AlarmPlaying is cleared here for LoopTimer to play it next time.
            if (AlarmEnabled == true)
            {
                AlarmEnabled = false;
                AlarmRinging = false;
                AlarmPlayTimer.Stop();
                AlarmPlayer.Stop();
                AlarmPlaying = false;
                AlarmToggle.Content = "Alarm OFF";
                AlarmToggle.Background = myDefaultColor;
            }
            else
            {

                AlarmEnabled = true;
                AlarmToggle.Content = "Alarm ON";
                AlarmToggle.Background = Brushes.LightGreen;
                // Turning the alarm on only loads the sound and sets its start position. Playback
                // waits for AdvanceClock to find a match.
                AlarmPlayer.Volume = 1;
                AlarmPlayer.Source = AlarmFile;
                AlarmPlayer.Position = ts;
            }

        }

        /// <summary>
        /// Ending the sound lets LoopTimer start it again on its next tick.
        /// </summary>
        private void AlarmPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            AlarmPlaying = false;
        }

        /// <summary>
        /// Marks playback as running as soon as the media opens, so LoopTimer does not restart it
        /// meanwhile.
        /// </summary>
        private void AlarmPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            AlarmPlaying = true;
        }

        /// <summary>
        /// Turning the sleep timer off stops it, zeroes the countdown and calls SleepClicked,
        /// which, with SleepEnabled now false, opens the dialog for a new time. Turning it on
        /// starts counting down from the current SleepMin and SleepSec.
        /// </summary>
        private void SleepButtonClicked(object sender, RoutedEventArgs e)
        {
            if (SleepEnabled == true)
            {
                SleepToggle.Background = myDefaultColor;
                SleepEnabled = false;
                SleepTimer.Stop();
                SleepMin = 0;
                SleepSec = 0;
                SleepClicked(sender, e);

            }
            else
            {
                SleepEnabled = true;
                SleepTimer.Start();
                SleepToggle.Background = Brushes.LightGreen;
            }

        }


        /// <summary>
        /// Runs once per second while the sleep timer is on. Seconds borrow from minutes below
        /// zero, so 1:00 becomes 0:59. When minutes drop below zero after 0:00, the radio is turned
        /// off, the timer stopped and the count held at 0:00.
        /// </summary>
        private void SleepTicked()
        {
            SleepSec--;

            if (SleepSec < 0)
            {
                SleepSec = 59;
                SleepMin--;
            }
            if (SleepMin < 0)
            {
                RadioOffButtonPressed(); 
                SleepTimer.Stop();
                SleepMin = 0;
                SleepSec = 0;
                SleepToggle.Background = myDefaultColor;
            }

            // The countdown is drawn only while the sleep mode is shown. In other modes it keeps
            // counting unseen.
            if ((SleepEnabled == true) && (DisplaySleep == true))
            {
                if (SleepMin > 9)
                    SleepMinutes = (SleepMin).ToString();
                else
                    SleepMinutes = '0' + (SleepMin).ToString();

                if (SleepSec > 9)
                    SecondsFace.Text = (SleepSec).ToString();
                else
                    SecondsFace.Text = '0' + (SleepSec).ToString();

                HourFace.Text = "00";
                MinutesFace.Text = SleepMinutes;
                AMPMBox.Text = "";
            }
        }

        /// <summary>
        /// Runs the first-time setup dialog on demand, whatever the setup flag says, and applies
        /// the chosen sound the same way SetupFSystem does.
        /// </summary>
        private void LoadConf_Click(object sender, RoutedEventArgs e)
        {
            FirstTime Conf1 = new FirstTime(F.FStruct.AlarmSound, true);
            Conf1.Owner = this;
            Conf1.ShowDialog();
            AlarmSound = F.FStruct.AlarmSound = Conf1.GetFileName();
            Setup = F.FStruct.Setup = "1";
            AlarmFile = new Uri(AlarmSound);
            isDirty = true;
        }

        /// <summary>
        /// Writes the data file immediately, whether or not isDirty is set.
        /// </summary>
        private void SaveConf_Click(object sender, RoutedEventArgs e)
        {
            writedatafile();
        }

        private void AboutPGM_Click(object sender, RoutedEventArgs e)
        {
            // Shows the about box modally. No Owner is set for it.
            AbouTC2 AboutWindow = new AbouTC2();
            AboutWindow.ShowDialog();
        }

        private void ReloadWebClicked(object sender, RoutedEventArgs e)
        {
            // Reloads the current station page.
            webBrowser1.Refresh();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Closing the window raises Window_Closed, which saves any unsaved changes.
            Close();
        }

        /// <summary>
        /// Only an OK result changes the sound. The new path goes to the field, the registry class
        /// and the file structure, and AlarmFile is rebuilt from it for the next ring.
        /// </summary>
        private void GetRadioAlarmSoundChange()
        {
            // Opened with the startup directory and the current sound path.
            Audio AudioDialog = new Audio(DirectoryString,AlarmSound);
            AudioDialog.ShowDialog();
            bool? LocalResult = AudioDialog.DialogResult;

            if ((LocalResult == true && (LocalResult != null)))
            {
                AlarmSound = AudioDialog.ReturnFileName();
                MClass.AlarmSound = AlarmSound;

                F.FStruct.AlarmSound = AlarmSound;
                AlarmFile = new Uri(AlarmSound);

                isDirty = true;
            }
            // The dialog has already returned from ShowDialog. Close is called on it before the
            // method returns.
            AudioDialog.Close();
        }

        private void RadioAlarmSoundChange(object sender, EventArgs e)
        {
            GetRadioAlarmSoundChange();
        }

        /// <summary>
        /// Menu route to the same sound change as RadioAlarmSoundChange.
        /// </summary>
        private void AlarmSoundMenu(object sender, EventArgs e)
        {
            GetRadioAlarmSoundChange();
        }

        private void RadioAlarmSoundChange()
        {
        }

        /// <summary>
        /// Hands focus to AlarmButton whenever the hour face receives it, so the face itself is
        /// never left focused.
        /// </summary>
        private void HourFace_GotFocus(object sender, RoutedEventArgs e)
        {
            AlarmButton.Focus();
        }

        /// <summary>
        /// Restores the startup system volume, saves the data file only when there are unsaved
        /// changes, then closes the window and ends the application.
        /// </summary>
        private void ExitProgram(object sender, RoutedEventArgs e)
        {
            Speaker.Volume = InitialVolume;

            if (isDirty == true)
            {
                // Starts from the startup directory; writedatafile then switches to ProgramData
                // itself and restores afterwards.
                Directory.SetCurrentDirectory(DirectoryString);
                writedatafile();
            }
            Close();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Closing the window by any route goes through the same volume restore and save as
        /// ExitProgram before the application shuts down.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Speaker.Volume = InitialVolume;

            if (isDirty == true)
            {
                Directory.SetCurrentDirectory(DirectoryString);
                writedatafile();
            }
            Close();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Passes the working and data directories to the shared diagnostics window, refreshes its
        /// contents and shows it modally.
        /// </summary>
        private void DiagButton_Click(object sender, RoutedEventArgs e)
        {
            DiagDisplay.WorkingDirectory = DirectoryString;
            DiagDisplay.DataDirectory = ProgramData;
            DiagDisplay.ShowData();
            DiagDisplay.ShowDialog();
        }

    }
}
