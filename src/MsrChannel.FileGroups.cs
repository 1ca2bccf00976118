using System;

namespace Labdaq7
{
    /// <summary>
    /// Channel groups of loaded data files. Each builder sets up the group and its channels from
    /// the MsrFile table entry [fileHandle] (filled by MsrFile.OpenXxxFile); MsrFile.LoadDataXxxFile
    /// then appends the values.
    /// </summary>
    partial class MsrChannel
    {
        //Labdaqファイル
        public static void CreateChannelGroupLabdaq(int cg, int fileHandle)
        {
            CreateChannelGroupFile(cg, MsrFile.LabdaqConfig[fileHandle]);
        }

        //テキストファイル
        public static void CreateChannelGroupText(int cg, int fileHandle)
        {
            CreateChannelGroupFile(cg, MsrFile.LoadTextConfig[fileHandle]);
        }

        //マトラブファイル
        public static void CreateChannelGroupMat(int cg, int fileHandle)
        {
            CreateChannelGroupFile(cg, MsrFile.MatlabHeader[fileHandle]);
        }

        //LabChartファイル
        public static void CreateChannelGroupChart(int cg, int fileHandle)
        {
            CreateChannelGroupFile(cg, MsrFile.LabChartHeader[fileHandle]);
        }

        private static void CreateChannelGroupFile(int cg, MsrFile.stDataFileHeader hdr)
        {
            InitChannelGroup(cg, hdr.CgType, hdr.Interval, hdr.StartTime);
            for (int ch = 0; ch < hdr.ChannelNum; ch++)
                InitChannel(cg, ch, hdr.Name[ch], hdr.UnitName[ch], hdr.DataNum[ch]);
        }
    }
}
