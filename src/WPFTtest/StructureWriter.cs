using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace WPFTtest
{
    /// <summary>
    /// TCInfo.dat is a relative name, so it resolves against the current working directory, not the
    /// program folder.
    /// </summary>
    class StructureWriter
    {
        /// <summary>
        /// Field names are stored in the file, so renaming or removing one breaks existing files;
        /// renaming the struct or namespace changes the name AsiaBinder accepts.
        /// </summary>
        [Serializable]
        public struct asia
        {
            public string Button1Caption;
            public string Button2Caption;
            public string Button3Caption;
            public string Button4Caption;
            public string Button5Caption;
            public string Button6Caption;
            public string Button7Caption;
            public string Button8Caption;
            public string Button9Caption;
            public string Button10Caption;
            public string Button1Link;
            public string Button2Link;
            public string Button3Link;
            public string Button4Link;
            public string Button5Link;
            public string Button6Link;
            public string Button7Link;
            public string Button8Link;
            public string Button9Link;
            public string Button10Link;
            public string AlarmSound;
            public string Setup;
            

        }

        // Only the settings structure may be read back from the data file.
        sealed class AsiaBinder : SerializationBinder
        {
            /// <summary>
            /// The nested full name is WPFTtest.StructureWriter+asia; assemblyName is ignored.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(asia).FullName)
                    return typeof(asia);
                throw new SerializationException("Unexpected type in data file: " + typeName);
            }
        }


        public asia FStruct = new asia();

        public void writeafile()
        {
            // Create truncates an existing file, so a failed serialize leaves it partial or empty.
            FileStream fs = new FileStream("TCInfo.dat", FileMode.Create);

            // Construct a BinaryFormatter and use it to serialize the data to the stream.
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(fs, FStruct);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                // Closed on every exception too, so the file is not held open.
                fs.Close();
            }
        }

        public bool DataFileExists()
        {
            if (File.Exists("TCInfo.dat"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void readafile()
        {
            // Open the file containing the data that we want to deserialize.
            FileStream fs = new FileStream("TCInfo.dat", FileMode.Open);

            try
            {

                // Construct a BinaryFormatter and use it to deserialize the data from the stream.
                BinaryFormatter formatter = new BinaryFormatter();
                // Set before Deserialize so any type other than asia throws
                // SerializationException, which is logged and rethrown.
                formatter.Binder = new AsiaBinder();
                // Deserialize the structure from the file and
                // assign it to our field.
                FStruct = (asia)formatter.Deserialize(fs);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                fs.Close();
            }
        }

    }
}
