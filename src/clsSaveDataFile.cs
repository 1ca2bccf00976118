using System;
using System.IO;

namespace Labdaq7
{
    /// <summary>
    /// 데이터 자동저장 환경, 조건
    /// </summary>
	class clsSaveDataFile
	{
        public struct structAutoSaveConfig
        {
            /// <summary>
            /// 자동저장기능 동작여부
            /// </summary>
            public bool SaveOn;
            /// <summary>
            /// 자동저장 폴더
            /// </summary>
            public string SaveFolder;
            /// <summary>
            /// 파일타입 0:측정일반 csv 1:측정일반 dat 2:매트랩호환 mat(Ver4) 3:매트랩 호환 mat (Ver7) 4:레이차트호환 bin(Time) 5:레이차트호환 bin(Index)
            /// </summary>
            public int DataFileType;
            /// <summary>
            /// 측정자료 파일제목에 해당하는 문구
            /// </summary>
            public string DataFileTitle;
            /// <summary>
            /// 일련번호 1번부터 99999번까지 올라가는 값, 99999에서 끝나면, 다시 1번부터 시작하는 것으로 함
            /// </summary>
            public int DataFileSerial;

            /// <summary>
            /// 텍스트파일로 저장할 경우, 숫자표시 자릿수
            /// </summary>
            public int SaveTextPrecision;

        }
        /// <summary>
        /// 자동저장 환경설정, 조건설정
        /// </summary>
        public static structAutoSaveConfig AutoSaveConfig;

        /// <summary>
        /// 프로그램 시작시 1번만 실행하여 자동저장 설정을 초기화한다
        /// </summary>
        public static void InitialAutoSave()
        {
            AutoSaveConfig.SaveOn = false;
            AutoSaveConfig.SaveFolder = clsComBase.DataSaveFolder;
            AutoSaveConfig.DataFileType = 0;
            AutoSaveConfig.DataFileTitle = "TestSample";
            AutoSaveConfig.DataFileSerial = 0;
            AutoSaveConfig.SaveTextPrecision = 8;

        }
        /// <summary>
        /// 파일타입, 제목, 시간, 일련번호 를 조합해서 자동으로 파일명을 생성한다
        /// </summary>
		public static string GetAutoSaveFileName(int ftype, string title, int serial, DateTime dt)
        {
            // The serial is appended to the name, so two saves within the same second with the
            // same title get different file names. Example: "TestSample_20240101_093000_1.csv". An
            // unknown type gets no extension.
            string s = "";

            s = title + "_" + dt.ToString("yyyyMMdd_HHmmss") + "_" + serial.ToString();
            switch (ftype)
            {
                case 0: s += ".csv"; break;
                case 1: s += ".dat"; break;
                case 2: s += ".mat"; break;
                case 3: s += ".mat"; break;
                case 4: s += ".bin"; break;
                case 5: s += ".bin"; break;
            }

            return s;
        }
        /// <summary>
        /// 일련번호를 1로 증가시킨다. 99999를 초과하면, 1로 돌아가도록 한다.
        /// </summary>
        public static void IncrementAutoSaveSerial()
        {
            //일련번호 증가
            AutoSaveConfig.DataFileSerial++;
            // Wraps from 99999 to 1, so 0 only occurs before the first increment.
            if (AutoSaveConfig.DataFileSerial > 99999)
            {
                AutoSaveConfig.DataFileSerial = 1;
            }
        }
        /// <summary>
        ///  자동저장 폴더가 없으면 false를 반환한다
        /// </summary>
		public static bool CheckAutoSaveFolder()
        {
            // When auto-save is off, the folder is not checked and the result is always true.
            if (AutoSaveConfig.SaveOn)
            {
                bool retval;
                retval = System.IO.Directory.Exists(AutoSaveConfig.SaveFolder);
                if (!retval)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 자동저장을 한다
        /// </summary>
        public static bool AutoSaveDataFile(out string savefile)
        {
            savefile = "";

            //기본 파일경로명 만들기
            string bName = GetAutoSaveFileName(AutoSaveConfig.DataFileType, AutoSaveConfig.DataFileTitle, AutoSaveConfig.DataFileSerial, DateTime.Now);

            bName = AutoSaveConfig.SaveFolder + "\\" + bName;

            //파일 저장 텍스트 저장옵션 초기화
            MsrFile.SaveTextConfig.TextFileType = MsrFile.enumTextFileType.Csv;
            MsrFile.SaveTextConfig.SamplingFreq = DaqControl.AdGetSamplingFreq();
            MsrFile.SaveTextConfig.DataNum = DaqControl.AdGetSampleNum();

            // Formula channels are counted in the saved channel total only while formula
            // calculation is switched on.
            if(DaqControl.ArOperationOn)
                MsrFile.SaveTextConfig.ChannelNum = DaqControl.AdGetChannelNum() + DaqControl.ArOperationChannelNum;
            else
                MsrFile.SaveTextConfig.ChannelNum = DaqControl.AdGetChannelNum();


            int dsHandle;
            int cgHandle;
            int curDsHandle = clsDataset.CurAdDsHandle; ;
            dsHandle = curDsHandle;
            cgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;

            bool boo = true;
            switch (AutoSaveConfig.DataFileType)
            {
                case 0:
                    switch (clsComBase.ModelNumber)
                    {
                        case clsComBase.MODEL_LB701A:
                        case clsComBase.MODEL_LB714A:
                        case clsComBase.MODEL_LB716A:
                        case clsComBase.MODEL_LS716A:
                        case clsComBase.MODEL_TG716A:
                        case clsComBase.MODEL_LB716B:
                            boo = MsrFile.AutoSaveDataTextFile(bName, true, cgHandle);
                            break;
                        // For this model the CSV type writes nothing and reports failure.
                        case clsComBase.MODEL_LF716A:
                            boo = false;
                            break;
                        default:
                            boo = MsrFile.AutoSaveDataTextFile(bName, true, cgHandle);
                            break;
                    }
                    break;
                case 1:
                    boo = MsrFile.SaveLaBDAQDataFile(bName, cgHandle);
                    break;

                case 2:
                    boo = MsrFile.SaveDataMatlabFile(bName, 0, cgHandle);
                    break;
                case 3:
                    boo = MsrFile.SaveDataMatlabFile(bName, 1, cgHandle);
                    break;
                case 4:
                    boo = MsrFile.SaveDataLabChartFile(bName, 0, cgHandle);
                    break;
                case 5:
                    boo = MsrFile.SaveDataLabChartFile(bName, 1, cgHandle);
                    break;
            }

            savefile = bName;
            if (boo)
                return true;
            else
                return false;
        }
	}
   
}
