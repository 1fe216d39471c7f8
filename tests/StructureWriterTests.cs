using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using WPFTtest;
using Xunit;

namespace WPFTtest.Tests
{
    /// <summary>
    /// StructureWriter uses the relative name TCInfo.dat, as MainWindow does after switching into
    /// its data folder, so each test runs in a temporary current folder of its own.
    /// </summary>
    public class StructureWriterTests : IDisposable
    {
        [Serializable]
        public struct OtherSettings
        {
            public string AlarmSound;
        }

        readonly string StartDirectory = Directory.GetCurrentDirectory();
        readonly string DataDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public StructureWriterTests()
        {
            Directory.CreateDirectory(DataDirectory);
            Directory.SetCurrentDirectory(DataDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(StartDirectory);
            Directory.Delete(DataDirectory, true);
        }

        [Fact]
        public void SavedSettingsAreReadBackAtStart()
        {
            // Each field holds its own name, so a field that is lost or swapped shows.
            object settings = new StructureWriter.asia();
            foreach (var field in typeof(StructureWriter.asia).GetFields())
                field.SetValue(settings, field.Name);
            StructureWriter Saver = new StructureWriter();
            Saver.FStruct = (StructureWriter.asia)settings;
            Assert.False(Saver.DataFileExists());

            Saver.writeafile();

            StructureWriter Loader = new StructureWriter();
            Assert.True(Loader.DataFileExists());
            Loader.readafile();
            Assert.Equal((StructureWriter.asia)settings, Loader.FStruct);
        }

        [Fact]
        public void DataFileOfAnotherTypeIsRefused()
        {
            using (FileStream fs = new FileStream("TCInfo.dat", FileMode.Create))
                new BinaryFormatter().Serialize(fs, new OtherSettings { AlarmSound = "x" });

            Assert.Throws<SerializationException>(() => new StructureWriter().readafile());
        }
    }
}
