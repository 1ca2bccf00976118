/*
 * Edits one graph axis, chosen by the grid field set in the constructor: left, right or bottom.
 * LoadAxis copies that axis's fields from grcon into the working fields, and the controls are
 * built from those. On OK, StoreConfig reads the controls back into the working fields and
 * StoreAxis writes them to the same axis, so one set of controls serves all three axes. The right
 * and bottom dialogs differ only in their constructor arguments, and the right one also shows an
 * enable check.
 */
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
        /// <summary>
        /// This selects which axis's fields LoadAxis and StoreAxis use. It is set in the
        /// constructor, before Load, so it is in place when CreateControls runs.
        /// </summary>
        private GraphDef.enumGridClass grid;

        // 軸の設定値（LoadAxis / StoreAxis で grcon の軸ごとのフィールドと受け渡す）
        private GraphDef.enumGridMode mode;
        /// <summary>
        /// This is only read, to pick the symbol list. StoreAxis does not write it back.
        /// </summary>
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

        /// <summary>
        /// This constructor is protected, so only the right and bottom subclasses choose another
        /// axis.
        /// </summary>
        protected fmSetGraphWindowLeft(int gp, int gr, int gch, GraphDef.enumGridClass grid, string title)
            : base(gp, gr, gch, title)
        {
            this.grid = grid;
        }

        protected override void CreateControls()
        {
            // The working fields must be loaded before any control is created from them.
            LoadAxis();

            if (grid == GraphDef.enumGridClass.Right)
            {
                chkEnabled = AddCheck("右軸を表示", grcon.RgEnabled);
            }
            cmbMode = AddCombo("目盛り", (int)mode, new string[] { "リニア", "対数" });
            cmbSymbol = new ComboBox();
            cmbSymbol.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSymbol.Width = 100;
            AddItem("単位", cmbSymbol);
            // The list must be filled first, because symbol is then selected as an index into it.
            MsrUnit.GetSymbolList(gChannelNo, unit, cmbSymbol);
            cmbSymbol.SelectedIndex = symbol;
            txtDiv = AddText("1目盛りの値", divValue);
            txtBase = AddText("下端の値", baseValue);
            nudDigits = AddNumber("小数点以下の桁数", 0, 10, digits);
            nudLogBase = AddNumber("対数 下端の指数", -30, 30, logBase);
            cmbLogStyle = AddCombo("対数 表示形式", (int)logStyle, new string[] { "指数", "小数" });
        }

        protected override void StoreConfig()
        {
            // Combo indexes map to enum values by item order: 0 is linear and 1 is log.
            mode = (GraphDef.enumGridMode)cmbMode.SelectedIndex;
            symbol = cmbSymbol.SelectedIndex;
            // The text boxes are parsed only on OK, by MyCsBase.StrToDouble.
            divValue = MyCsBase.StrToDouble(txtDiv.Text);
            baseValue = MyCsBase.StrToDouble(txtBase.Text);
            digits = (int)nudDigits.Value;
            logBase = (int)nudLogBase.Value;
            // (int) 1 is plain decimal for MyCsBase.FloatToLogStr
            logStyle = (GraphDef.enumLogDrawStyle)cmbLogStyle.SelectedIndex;
            // StoreAxis runs only after every working field has been read from the controls.
            StoreAxis();
            // chkEnabled is created only for the right axis, so it is null in the left and bottom
            // dialogs.
            if (chkEnabled != null)
            {
                grcon.RgEnabled = chkEnabled.Checked;
            }
        }

        // grcon の軸の値を設定値へ
        private void LoadAxis()
        {
            // A grid value other than these three leaves the working fields at their defaults.
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    mode = grcon.LgMode; unit = grcon.LgUnit; symbol = grcon.LgUnitSymbol;
                    divValue = grcon.LgLinearDivValue; baseValue = grcon.LgLinearBaseValue; digits = grcon.LgLineaDrawDigits;
                    logBase = grcon.LgLogBaseValue; logStyle = grcon.LgLogDrawStyle;
                    break;
                case GraphDef.enumGridClass.Right:
                    mode = grcon.RgMode; unit = grcon.RgUnit; symbol = grcon.RgUnitSymbol;
                    divValue = grcon.RgLinearDivValue; baseValue = grcon.RgLinearBaseValue; digits = grcon.RgLineaDrawDigits;
                    logBase = grcon.RgLogBaseValue; logStyle = grcon.RgLogDrawStyle;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    mode = grcon.BgMode; unit = grcon.BgUnit; symbol = grcon.BgUnitSymbol;
                    divValue = grcon.BgLinearDivValue; baseValue = grcon.BgLinearBaseValue; digits = grcon.BgLineaDrawDigits;
                    logBase = grcon.BgLogBaseValue; logStyle = grcon.BgLogDrawStyle;
                    break;
            }
        }

        // 設定値を grcon の軸へ（unit は変えない）
        private void StoreAxis()
        {
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    grcon.LgMode = mode; grcon.LgUnitSymbol = symbol;
                    grcon.LgLinearDivValue = divValue; grcon.LgLinearBaseValue = baseValue; grcon.LgLineaDrawDigits = digits;
                    grcon.LgLogBaseValue = logBase; grcon.LgLogDrawStyle = logStyle;
                    break;
                case GraphDef.enumGridClass.Right:
                    grcon.RgMode = mode; grcon.RgUnitSymbol = symbol;
                    grcon.RgLinearDivValue = divValue; grcon.RgLinearBaseValue = baseValue; grcon.RgLineaDrawDigits = digits;
                    grcon.RgLogBaseValue = logBase; grcon.RgLogDrawStyle = logStyle;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    grcon.BgMode = mode; grcon.BgUnitSymbol = symbol;
                    grcon.BgLinearDivValue = divValue; grcon.BgLinearBaseValue = baseValue; grcon.BgLineaDrawDigits = digits;
                    grcon.BgLogBaseValue = logBase; grcon.BgLogDrawStyle = logStyle;
                    break;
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
        /// <summary>
        /// This reuses the left-axis dialog on the Bg fields.
        /// </summary>
        public fmSetGraphWindowBottom(int gp, int gr, int gch)
            : base(gp, gr, gch, GraphDef.enumGridClass.Bottom, "グラフ軸設定（下軸）")
        {
        }
    }
}
