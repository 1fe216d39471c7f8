/*
 * Loads and saves the clock's settings in one subkey under HKEY_LOCAL_MACHINE: eight button
 * captions, eight button links, the alarm sound path and a setup value. Readkeys copies every
 * value into the public string fields, and WriteKeys writes those same fields back, so callers
 * edit the fields in between. Calling Readkeys first is what fills the fields that WriteKeys
 * needs.
 */
using System.Linq;
using Microsoft.Win32;

namespace WPFTtest
{
    class MyRegistryClass 
    {
        public MyRegistryClass()
        {
        }


        public string Button1Caption;
        public string Button2Caption;
        public string Button3Caption;
        public string Button4Caption;
        public string Button5Caption;
        public string Button6Caption;
        public string Button7Caption;
        public string Button8Caption;
        public string Button1Link;
        public string Button2Link;
        public string Button3Link;
        public string Button4Link;
        public string Button5Link;
        public string Button6Link;
        public string Button7Link;
        public string Button8Link;
        public string AlarmSound;
        public string Setup;

        /// <summary>
        /// Opens the subkey read-only. An absent value name gives null, except AlarmSound, which
        /// falls back to the Ding.wav path. Each (string) cast throws if a value is stored as a
        /// non-string type such as a DWORD.
        /// </summary>
        public void Readkeys()  //Getting Setup Information from the Windows Registry
        {
            RegistryKey RegistryRoot = Registry.LocalMachine;
            // The subkey has to exist already: OpenSubKey returns null for a missing key, and the
            // GetValue calls below would then throw.
            RegistryKey RegistrySubKey = RegistryRoot.OpenSubKey("SOFTWARE\\PribeVo\\Travelclock");

            AlarmSound = (string)RegistrySubKey.GetValue("AlarmSound","C:\\Windows\\Media\\Ding.wav");

            Button1Caption = (string)RegistrySubKey.GetValue("Button1Caption");
            Button2Caption = (string)RegistrySubKey.GetValue("Button2Caption");
            Button3Caption = (string)RegistrySubKey.GetValue("Button3Caption");
            Button4Caption = (string)RegistrySubKey.GetValue("Button4Caption");
            Button5Caption = (string)RegistrySubKey.GetValue("Button5Caption");
            Button6Caption = (string)RegistrySubKey.GetValue("Button6Caption");
            Button7Caption = (string)RegistrySubKey.GetValue("Button7Caption");
            Button8Caption = (string)RegistrySubKey.GetValue("Button8Caption");


            // Links are stored under value names ending in URL, not Link.
            Button1Link = (string)RegistrySubKey.GetValue("Button1URL");
            Button2Link = (string)RegistrySubKey.GetValue("Button2URL");
            Button3Link = (string)RegistrySubKey.GetValue("Button3URL");
            Button4Link = (string)RegistrySubKey.GetValue("Button4URL");
            Button5Link = (string)RegistrySubKey.GetValue("Button5URL");
            Button6Link = (string)RegistrySubKey.GetValue("Button6URL");
            Button7Link = (string)RegistrySubKey.GetValue("Button7URL");
            Button8Link = (string)RegistrySubKey.GetValue("Button8URL");


            Setup = (string)RegistrySubKey.GetValue("Setup");

            RegistrySubKey.Close();
            RegistryRoot.Close();

        }

        /// <summary>
        /// Opens the subkey with write access, which under HKEY_LOCAL_MACHINE usually requires
        /// administrator rights. RegistryKey.SetValue rejects a null value, so every field must
        /// hold a string before this runs. Value names not yet present are created, and existing
        /// ones are overwritten.
        /// </summary>
        public void WriteKeys()  //Writes Setup Information to the Windows Registry
        {
            

            RegistryKey RegistryRoot = Registry.LocalMachine;
            RegistryKey RegistrySubKey = RegistryRoot.OpenSubKey("SOFTWARE\\PribeVo\\Travelclock", true);

            RegistrySubKey.SetValue("Button1Caption", Button1Caption);
            RegistrySubKey.SetValue("Button2Caption", Button2Caption);
            RegistrySubKey.SetValue("Button3Caption", Button3Caption);
            RegistrySubKey.SetValue("Button4Caption", Button4Caption);
            RegistrySubKey.SetValue("Button5Caption", Button5Caption);
            RegistrySubKey.SetValue("Button6Caption", Button6Caption);
            RegistrySubKey.SetValue("Button7Caption", Button7Caption);
            RegistrySubKey.SetValue("Button8Caption", Button8Caption);


            RegistrySubKey.SetValue("Button1URL", Button1Link);
            RegistrySubKey.SetValue("Button2URL", Button2Link);
            RegistrySubKey.SetValue("Button3URL", Button3Link);
            RegistrySubKey.SetValue("Button4URL", Button4Link);
            RegistrySubKey.SetValue("Button5URL", Button5Link);
            RegistrySubKey.SetValue("Button6URL", Button6Link);
            RegistrySubKey.SetValue("Button7URL", Button7Link);
            RegistrySubKey.SetValue("Button8URL", Button8Link);
            RegistrySubKey.SetValue("AlarmSound", AlarmSound);
            // Setup is written as a string value, which matches the string cast Readkeys uses to
            // read it.
            RegistrySubKey.SetValue("Setup", Setup);

            RegistrySubKey.Close();
            RegistryRoot.Close();

        }
    }
}
