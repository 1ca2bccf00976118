using System;
using System.Windows.Forms;

namespace Labdaq7
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// STA はデジタル表示の設定保存/読込み (Open/SaveFileDialog) に必要。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // モデル設定は他のどのコードよりも先に行う
            LabdaqLogger.clsMain.SelectModel();

            Application.Run(new fmMain());
        }
    }
}
