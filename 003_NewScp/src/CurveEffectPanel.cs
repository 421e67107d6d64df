/*
 * Lets the user edit the curve control points as text and shows the LUT the config derives from
 * them. The panel paints whatever cfg.GetGammaLut returns at the moment it draws. Save parses the
 * whole text first and, only if every pair parses, stores the points, runs the callback and
 * closes; otherwise it shows the error and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utils;

namespace NewScp
{
    /// <summary>
    /// Curve dialog: the control points as "x,y|x,y" (Config.CurveControlPoints, which rebuilds
    /// the gamma LUT when set); the LUT is drawn below. The callback runs after saving.
    /// </summary>
    public class CurveEffectPanel : Form
    {
        private ConfigAfter after;
        private Config cfg;
        public TextBox points = new TextBox { Location = new Point(12, 12), Size = new Size(256, 20) };
        public Panel curve = new Panel { Location = new Point(12, 40), Size = new Size(256, 256), BackColor = Color.White };
        public Button save = new Button { Location = new Point(112, 304), Size = new Size(75, 25), Text = "保存" };
        public Button cancel = new Button { Location = new Point(193, 304), Size = new Size(75, 25), Text = "取消", DialogResult = DialogResult.Cancel };

        public CurveEffectPanel(ScpRuntime rt, ConfigAfter _after)
        {
            cfg = rt.GetMyCfg();
            after = _after;
            Text = "曲线";
            ClientSize = new Size(280, 341);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            // No stored points: the two end points of the identity table (the LUT is 255 - curve).
            points.Text = cfg.@get("CurveControlPoints");
            if (points.Text == "") points.Text = "0,255|255,0";
            curve.Paint += (s, e) =>
            {
                int[] lut = cfg.GetGammaLut();
                // The y axis is flipped so larger LUT values are drawn higher: lut[i] = 0 lands on
                // y = 255, the bottom row of the 256-high panel, and 255 lands on y = 0. Each
                // segment joins index i-1 to index i.
                for (int i = 1; i < lut.Length; i++) e.Graphics.DrawLine(Pens.Black, i - 1, 255 - lut[i - 1], i, 255 - lut[i]);
            };
            save.Click += (s, e) =>
            {
                // SortedList keeps the points ordered by x, and a repeated x overwrites the
                // earlier one; for example, "10,5|10,9" keeps only (10,9).
                SortedList<int, int> pts = new SortedList<int, int>();
                try
                {
                    // A piece without a comma throws IndexOutOfRange and a non-number throws
                    // FormatException, as does empty text, which splits into one empty piece.
                    foreach (string p in points.Text.Split('|'))
                        pts[int.Parse(p.Split(',')[0])] = int.Parse(p.Split(',')[1]);
                }
                catch (Exception ex)
                {
                    new MyMessageBox(ex.Message).ShowDialog();
                    return;
                }
                // Assigned only after the whole text has parsed, so a half-parsed list never
                // reaches the config.
                cfg.CurveControlPoints = pts;
                after?.Invoke();
                Close();
            };
            // Escape triggers cancel, whose DialogResult closes the form without saving.
            CancelButton = cancel;
            Controls.AddRange(new Control[] { points, curve, save, cancel });
        }
    }
}
