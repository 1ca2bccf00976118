/*
 * Keeps a rolling history of timestamped messages and shows the newest few lines in a TextBox
 * sized inside a panel. It can also append each message to a log file. DrawStatus switches to a
 * status mode that shows one raw string. In that mode RefreshMessage leaves the box untouched
 * until the next DrawMessage switches back to history mode. The constructor sizes the controls and
 * fills every buffer slot with an empty string.
 */
using System;
using System.IO;
using System.Text;

namespace Labdaq7
{
    class MsrMessage
    {
        //################ Related to Log Message ##############
        public const int MIN_LINE_NUM = 1;
        public const int MAX_LINE_NUM = 40;
        public const int LINEBUFF_MAX = 1024; //メッセージ履歴として保持する行数
        int DisplayLineMax;//Message Viewに表示する行数
        int CurLineNum;//現在のMessage Area使用行数
        int DispLayMode;//0=Normal Mode 1 = Message Status Mode
        string[] LineBuff = new string[LINEBUFF_MAX];
        System.Windows.Forms.TextBox tbox;
        System.Windows.Forms.Panel pnl;
        bool MessageSaveOn;


        public MsrMessage(System.Windows.Forms.TextBox tb, System.Windows.Forms.Panel pl, int defLineNum, bool messon)
        {
            //------------------------
            //Message Viewの表示行をセットする
            //------------------------
            this.tbox = tb;
            this.pnl = pl;
            this.DisplayLineMax = defLineNum;
            this.DispLayMode = 0;
            // Uses 15 px per line plus 2 px margins; for 5 lines the TextBox is 77 px and the
            // panel 81 px.
            pnl.Height = 2 + (2 + (DisplayLineMax * 15)) + 2;
            tbox.Top = 2;
            tbox.Height = (2 + (DisplayLineMax * 15));
            CurLineNum = 0;
            for (int i = 0; i < MsrMessage.LINEBUFF_MAX; i++)
            {
                LineBuff[i] = "";
            }
            tbox.Text = "";
            this.MessageSaveOn = messon;
        }

        public void DrawMessage(String mess)
        {
            //------------------------
            //Message Viewにメッセージを表示する(日付&改行付加)
            //------------------------
            mess = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " >" + mess;
            // The buffer fills up to 1024 entries. After that, each message shifts every entry
            // down one slot and drops the oldest, so CurLineNum stays at 1024.
            if (CurLineNum < MsrMessage.LINEBUFF_MAX)
            {
                LineBuff[CurLineNum] = mess;
                CurLineNum++;
            }
            else
            {
                for (int i = 1; i < MsrMessage.LINEBUFF_MAX; i++)
                {
                    LineBuff[i - 1] = LineBuff[i];
                }
                LineBuff[MsrMessage.LINEBUFF_MAX-1] = mess;
            }
            // Any new message ends status mode, so status text is replaced by the history.
            this.DispLayMode = 0;
            this.RefreshMessage();

            //メッセージログを保存する
            if (MessageSaveOn)
            {
                string FileName = clsComBase.LogFolder + "\\LabdaqLog.txt";
                // Opens the file in append mode with Shift_JIS and closes it for each message. If
                // the write throws, the on-screen history has already been updated.
                using (StreamWriter sw = new StreamWriter(FileName, true, Encoding.GetEncoding("Shift_JIS")))
                {
                    sw.WriteLine(mess);
                }
            }
        }

        public void DrawStatus(String mess)
        {
            //------------------------
            //Message Viewにステータスを表示する(日付&改行付加なし)
            //------------------------
            this.DispLayMode = 1;
            tbox.Text = mess;
            // Putting the caret at the end makes the TextBox scroll to the last line.
            tbox.SelectionStart = tbox.Text.Length;
        }

        public void RefreshMessage()
        {
            //------------------------
            //Message Viewにメッセージ履歴を表示する
            //------------------------
            if (this.DispLayMode == 1)
            {
                //ステータスモード
            }
            else
            {
                //通常のヒストリ表示モード
                int i, j;
                if (CurLineNum < DisplayLineMax)
                {
                    j = 0;
                }
                else
                {
                    // j is the index of the first shown line, giving a window of the newest
                    // entries; with 10 stored and 4 shown, j=6 and entries 6 to 9 appear.
                    j = CurLineNum - DisplayLineMax;
                }
                string lout = "";
                for (i = 0; i < DisplayLineMax; i++)
                {
                    if (j + i < CurLineNum)
                    {
                        if (i == 0)
                        {
                            lout += LineBuff[j + i];
                        }
                        else
                        {
                            // Lines are joined with CRLF, with no trailing newline after the last
                            // one.
                            lout = lout + "\r\n" + LineBuff[j + i];
                        }

                    }
                    else
                    {
                        break;
                    }
                }
                tbox.Text = lout;
                tbox.SelectionStart = tbox.Text.Length;
            }
        }

        public void ChangeLineNum(int dy)
        {
            this.DisplayLineMax += dy;
            // The line count is clamped to 1..40 before sizing.
            if (DisplayLineMax < 1) DisplayLineMax = 1;
            if (DisplayLineMax > MsrMessage.MAX_LINE_NUM) DisplayLineMax = MsrMessage.MAX_LINE_NUM;
            // Uses 13 px per line plus 10; for 5 lines the TextBox is 75 px and the panel 83 px.
            int tem = (10 + DisplayLineMax * 13);
            pnl.Height = tem+8;
            tbox.Height =tem;
            this.RefreshMessage();
        }

        public void ChangeSaveOn(bool saveon)
        {
            this.MessageSaveOn = saveon;
        }
    }
}
