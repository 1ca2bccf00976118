using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// グラフ軸設定（左軸）。右軸・下軸は同じダイアログを軸を変えて使う。
    /// Edits the axis's grid mode (linear/log), display symbol, division value, base (lower edge)
    /// value, label digits, log base exponent and log label style. GraphCtrl then rebuilds the
    /// grid items (SetGraphGridControlItemByDiv) and the position from the base
    /// (MoveNearPositionGraphGridByInternalBase).
    /// </summary>
    public class fmSetGraphWindowLeft : fmGraphSetting
    {
        private GraphDef.enumGridClass grid;

        // 軸の設定値（Exchange で grcon の軸ごとのフィールドと受け渡す）
        private GraphDef.enumGridMode mode;
        private int unit;
        private int symbol;
        private double divValue;
        private double baseValue;
        private int digits;
        private int logBase;
        private GraphDef.enumLogDrawStyle logStyle;

        private CheckBox chkEnabled;        // 右軸のみ
        private ComboBox cmbMode;
        private ComboBox cmbSymbol;
        private TextBox txtDiv;
        private TextBox txtBase;
        private NumericUpDown nudDigits;
        private NumericUpDown nudLogBase;
        private ComboBox cmbLogStyle;

        public fmSetGraphWindowLeft(int gp, int gr, int gch)
            : this(gp, gr, gch, GraphDef.enumGridClass.Left, "グラフ軸設定（左軸）")
        {
        }

        protected fmSetGraphWindowLeft(int gp, int gr, int gch, GraphDef.enumGridClass grid, string title)
            : base(gp, gr, gch, title)
        {
            this.grid = grid;
            Exchange(false);

            if (grid == GraphDef.enumGridClass.Right)
            {
                chkEnabled = AddCheck("右軸を表示", grcon.RgEnabled);
            }
            cmbMode = AddCombo("目盛り", (int)mode, "リニア", "対数");
            cmbSymbol = AddItem("単位", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 });
            MsrUnit.GetSymbolList(gch, unit, cmbSymbol);
            cmbSymbol.SelectedIndex = symbol;
            txtDiv = AddText("1目盛りの値", divValue);
            txtBase = AddText("下端の値", baseValue);
            nudDigits = AddNumber("小数点以下の桁数", 0, 10, digits);
            nudLogBase = AddNumber("対数 下端の指数", -30, 30, logBase);
            cmbLogStyle = AddCombo("対数 表示形式", (int)logStyle, "指数", "小数");
            AddOkCancel();
        }

        protected override void StoreConfig()
        {
            mode = (GraphDef.enumGridMode)cmbMode.SelectedIndex;
            symbol = cmbSymbol.SelectedIndex;
            divValue = MyCsBase.StrToDouble(txtDiv.Text);
            baseValue = MyCsBase.StrToDouble(txtBase.Text);
            digits = (int)nudDigits.Value;
            logBase = (int)nudLogBase.Value;
            // (int) 1 is plain decimal for MyCsBase.FloatToLogStr
            logStyle = (GraphDef.enumLogDrawStyle)cmbLogStyle.SelectedIndex;
            Exchange(true);
            if (chkEnabled != null)
            {
                grcon.RgEnabled = chkEnabled.Checked;
            }
        }

        // store: 設定値を grcon へ、false: grcon から設定値へ（unit は書き戻しても同じ値）
        private void Exchange(bool store)
        {
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    Pass(store, ref grcon.LgMode, ref mode); Pass(store, ref grcon.LgUnit, ref unit);
                    Pass(store, ref grcon.LgUnitSymbol, ref symbol); Pass(store, ref grcon.LgLinearDivValue, ref divValue);
                    Pass(store, ref grcon.LgLinearBaseValue, ref baseValue); Pass(store, ref grcon.LgLineaDrawDigits, ref digits);
                    Pass(store, ref grcon.LgLogBaseValue, ref logBase); Pass(store, ref grcon.LgLogDrawStyle, ref logStyle);
                    break;
                case GraphDef.enumGridClass.Right:
                    Pass(store, ref grcon.RgMode, ref mode); Pass(store, ref grcon.RgUnit, ref unit);
                    Pass(store, ref grcon.RgUnitSymbol, ref symbol); Pass(store, ref grcon.RgLinearDivValue, ref divValue);
                    Pass(store, ref grcon.RgLinearBaseValue, ref baseValue); Pass(store, ref grcon.RgLineaDrawDigits, ref digits);
                    Pass(store, ref grcon.RgLogBaseValue, ref logBase); Pass(store, ref grcon.RgLogDrawStyle, ref logStyle);
                    break;
                case GraphDef.enumGridClass.Bottom:
                    Pass(store, ref grcon.BgMode, ref mode); Pass(store, ref grcon.BgUnit, ref unit);
                    Pass(store, ref grcon.BgUnitSymbol, ref symbol); Pass(store, ref grcon.BgLinearDivValue, ref divValue);
                    Pass(store, ref grcon.BgLinearBaseValue, ref baseValue); Pass(store, ref grcon.BgLineaDrawDigits, ref digits);
                    Pass(store, ref grcon.BgLogBaseValue, ref logBase); Pass(store, ref grcon.BgLogDrawStyle, ref logStyle);
                    break;
            }
        }

        private static void Pass<T>(bool store, ref T field, ref T value)
        {
            if (store)
            {
                field = value;
            }
            else
            {
                value = field;
            }
        }
    }

    /// <summary>
    /// グラフ軸設定（右軸）
    /// </summary>
    public class fmSetGraphWindowRight : fmSetGraphWindowLeft
    {
        public fmSetGraphWindowRight(int gp, int gr, int gch)
            : base(gp, gr, gch, GraphDef.enumGridClass.Right, "グラフ軸設定（右軸）")
        {
        }
    }

    /// <summary>
    /// グラフ軸設定（下軸）。単位表示の時間軸（BgType が Unit）の値を設定する。
    /// </summary>
    public class fmSetGraphWindowBottom : fmSetGraphWindowLeft
    {
        public fmSetGraphWindowBottom(int gp, int gr, int gch)
            : base(gp, gr, gch, GraphDef.enumGridClass.Bottom, "グラフ軸設定（下軸）")
        {
        }
    }
}
