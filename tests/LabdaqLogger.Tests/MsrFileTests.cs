/*
 * Round-trip tests for the measurement file code. Each test fills a two-channel AD dataset with
 * four fixed samples per channel and writes it through the auto save. It then reads the file back
 * with the matching open routine and checks what was restored. The constructor resets the shared
 * static state before every test and creates a unique temp folder, which Dispose deletes. The
 * "static" collection stops xUnit from running these tests in parallel with others in that
 * collection.
 */
using System;
using System.IO;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    [Collection("static")]
    public class MsrFileTests : IDisposable
    {
        static DateTime Start = new DateTime(2024, 5, 6, 7, 8, 9, 250);
        /// <summary>
        /// Indexed [channel, sample]. The fill loop appends sample i for channel 0 and then for
        /// channel 1, so channel 0 receives 1.25, -2.5, 3.0, 0.125 in that order.
        /// </summary>
        static double[,] Values = { { 1.25, -2.5, 3.0, 0.125 }, { 10.0, 20.5, -30.25, 40.0 } };
        /// <summary>
        /// The "N" format gives a GUID without dashes. xUnit builds a new instance per test, so
        /// each test writes into its own empty folder, and the file counts in
        /// AutoSavesInTheSameSecondGoToTwoFiles see only that test's files.
        /// </summary>
        string folder = Path.Combine(Path.GetTempPath(), "MsrFileTests" + Guid.NewGuid().ToString("N"));

        public MsrFileTests()
        {
            MsrUnit.Initial();
            clsDataset.InitialDatasets();
            GraphCom.Initial();
            for (int cg = 0; cg < MsrChannel.CHANNELGROUP_MAX; cg++)
                MsrChannel.GDataChannel[cg].Enable = false;
            TlDevice.Initial();
            DaqControl.Initial();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // A two-channel measurement in the AD dataset, then the auto save after it.
        string MeasureAndAutoSave(int dataFileType, out int adCg)
        {
            TlDevice.BoardConfig.ChannelNum = 2;
            DaqControl.ArOperationOn = false;
            clsDataset.CurAdDsHandle = clsDataset.CreateDataSet("AD", "", clsDataset.DSTYPE_AD, 0, 0, 0);
            adCg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
            // The start time carries 250 milliseconds, and the loaded file must reproduce it
            // exactly for the StartTime assertion to pass.
            DaqControl.SetupDataChannelStartTime(Start);
            for (int i = 0; i < 4; i++)
                for (int ch = 0; ch < 2; ch++)
                    MsrChannel.AppendChannelData(adCg, ch, Values[ch, i], 0, 0);

            clsSaveDataFile.InitialAutoSave();
            // Folder and file type are assigned after InitialAutoSave, so they are the last values
            // written before the save reads the config.
            clsSaveDataFile.AutoSaveConfig.SaveFolder = folder;
            clsSaveDataFile.AutoSaveConfig.DataFileType = dataFileType;
            MsrFile.SaveTextConfig.XDataSaveOn = true;
            MsrFile.SaveTextConfig.ChannelOn[0] = true;
            MsrFile.SaveTextConfig.ChannelOn[1] = true;
            string fname;
            Assert.True(clsSaveDataFile.AutoSaveDataFile(out fname));
            return fname;
        }

        // Opens the file as the main form does and creates its dataset.
        static int OpenDataSet(int dataFileType, string fname)
        {
            int type, handle;
            // File types 2 and 3 share the MATLAB reader. Type 4, type 5 and any other value go to
            // the LabChart reader.
            switch (dataFileType)
            {
                case 0: type = clsDataset.DSTYPE_TEXT; handle = MsrFile.OpenTextFile(fname); break;
                case 1: type = clsDataset.DSTYPE_LABDAQ; handle = MsrFile.OpenLabdaqFile(fname); break;
                case 2:
                case 3: type = clsDataset.DSTYPE_MATLAB; handle = MsrFile.OpenMatlabFile(fname); break;
                default: type = clsDataset.DSTYPE_LABCHART; handle = MsrFile.OpenLabChartFile(fname); break;
            }
            // A successful open is required here. Any -1 the helper returns therefore comes from
            // CreateDataSet and not from the reader.
            Assert.NotEqual(-1, handle);
            return clsDataset.CreateDataSet(Path.GetFileName(fname), "", type, handle, 0, 0);
        }

        [Theory]
        [InlineData(0)]     // csv
        [InlineData(1)]     // dat
        [InlineData(2)]     // mat Ver4
        [InlineData(3)]     // mat Ver7
        [InlineData(4)]     // bin with time channel
        [InlineData(5)]     // bin without
        public void AutoSavedFileLoadsBackAsMeasured(int dataFileType)
        {
            int adCg;
            string fname = MeasureAndAutoSave(dataFileType, out adCg);

            int ds = OpenDataSet(dataFileType, fname);

            Assert.NotEqual(-1, ds);
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;
            Assert.Equal(2, MsrChannel.GDataChannel[cg].ChannelNum);
            // The interval is compared to 12 decimal places and the samples to 8, so the check
            // tolerates formats that store fewer digits.
            Assert.Equal(MsrChannel.GDataChannel[adCg].Interval, MsrChannel.GDataChannel[cg].Interval, 12);
            Assert.Equal(Start, MsrChannel.GDataChannel[cg].StartTime);
            for (int ch = 0; ch < 2; ch++)
            {
                Assert.Equal(MsrChannel.DataChannel[adCg, ch].Name, MsrChannel.DataChannel[cg, ch].Name);
                Assert.Equal(MsrChannel.GetChannelDataSymbol(adCg, ch), MsrChannel.GetChannelDataSymbol(cg, ch));
                Assert.Equal(4, MsrChannel.DataChannel[cg, ch].DataNum);
                for (int i = 0; i < 4; i++)
                    Assert.Equal(Values[ch, i], MsrChannel.DataChannel[cg, ch].DataDbl[i], 8);
            }
        }

        [Fact]
        public void AutoSavesInTheSameSecondGoToTwoFiles()
        {
            int adCg;
            string first = MeasureAndAutoSave(0, out adCg);
            // Without this increment, the second save in the same second could produce the same
            // name as the first.
            clsSaveDataFile.IncrementAutoSaveSerial();          // as the main form does after each save
            string second;
            // This second save reuses the data and the auto save config left by
            // MeasureAndAutoSave.
            Assert.True(clsSaveDataFile.AutoSaveDataFile(out second));

            Assert.NotEqual(first, second);
            Assert.Equal(2, Directory.GetFiles(folder).Length);
        }

        [Fact]
        public void TruncatedDatFileIsRefused()
        {
            int adCg;
            string fname = MeasureAndAutoSave(1, out adCg);
            byte[] bytes = File.ReadAllBytes(fname);
            // Cuts the last 8 bytes from the .dat file, so the file is shorter than its contents
            // require.
            Array.Resize(ref bytes, bytes.Length - 8);
            File.WriteAllBytes(fname, bytes);

            // The open succeeds inside OpenDataSet, so this -1 shows that dataset creation
            // rejected the truncated file.
            Assert.Equal(-1, OpenDataSet(1, fname));
            Assert.Equal(-1, clsDataset.Datasets[1].DataType);      // its slot and panel are free again
            Assert.False(GraphCom.GPanelConfig[2].Enable);
        }

        [Fact]
        public void DeletingASecondLoadedFileReleasesItsOwnEntry()
        {
            int adCg;
            string fname = MeasureAndAutoSave(0, out adCg);
            int first = MsrFile.OpenTextFile(fname);
            clsDataset.CreateDataSet("1", "", clsDataset.DSTYPE_TEXT, first, 0, 0);
            // Opening the same file twice yields two separate LoadTextConfig entries.
            int second = MsrFile.OpenTextFile(fname);
            int ds = clsDataset.CreateDataSet("2", "", clsDataset.DSTYPE_TEXT, second, 0, 0);

            clsDataset.DeleteDataSet(ds);

            // A live entry's handle equals its own index. Deleting the second dataset must leave
            // the first entry untouched and set only the second entry's handle to -1.
            Assert.Equal(first, MsrFile.LoadTextConfig[first].handle);
            Assert.Equal(-1, MsrFile.LoadTextConfig[second].handle);
        }
    }
}
