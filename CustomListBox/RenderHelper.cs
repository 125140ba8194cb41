/*
 * Fills a rectangle with a four-stop linear gradient derived from one base color. It can add a
 * translucent white band over the leading part and a double border. GetColor builds the lighter
 * gradient stops by adding per-channel offsets to the base color and clamping the result.
 * MyListBox calls this with a vertical gradient to paint its selected row.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Resources;

namespace CustomListBox
{
    public class RenderHelper
    {
        public static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, float basePosition, bool drawBorder, LinearGradientMode mode)
        {
            if (drawBorder)//判断是否绘制边框
            {
                // Rectangle is a struct, so shrinking this copy leaves the caller's value
                // unchanged. DrawRectangle covers Width+1 by Height+1 pixels, so the shrink keeps
                // the border inside the original bounds.
                rect.Width--;
                rect.Height--;
            }
            // InterpolationColors below overrides both transparent end colors.
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode))//定义渐变背景画刷
            {
                // From start to end the stops are: the base lightened by (35,24,9), the base
                // lightened by (13,8,3), the base itself, and the base lightened by (68,69,54).
                Color[] blend = new Color[]{GetColor(baseColor, 0, 35, 24, 9),
                                   GetColor(baseColor, 0, 13, 8, 3),
                                   baseColor, GetColor(baseColor, 0, 68, 69, 54)};

                ColorBlend cb = new ColorBlend();
                // With basePosition 0.45 the stops sit at 0, 0.45, 0.50 and 1, so the color shifts
                // sharply just past the split. The positions must rise from 0 to 1, so
                // basePosition has to stay between 0 and 0.95.
                cb.Positions = new float[] { 0, basePosition, basePosition + .050F, 1 };
                cb.Colors = blend;

                brush.InterpolationColors = cb;

                g.FillRectangle(brush, rect);//按矩形画刷绘制矩形区域
            }

            // Only base colors with alpha above 80 get the band, which covers the leading
            // basePosition fraction. For example, a 31-pixel-high rectangle at 0.45 gets a
            // 13-pixel band.
            if (baseColor.A > 80) //打开强光效果的
            {
                Rectangle rectTransparent = rect;

                if (mode == LinearGradientMode.Vertical)
                {
                    rectTransparent.Height = (int)(rectTransparent.Height * basePosition);
                }
                else
                {
                    rectTransparent.Width = (int)(rect.Width * basePosition);
                }

                using (SolidBrush transparent = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                {
                    g.FillRectangle(transparent, rectTransparent);
                }
            }
            if (drawBorder)
            {
                using (Pen p = new Pen(borderColor))//绘制边框
                {
                    g.DrawRectangle(p, rect);
                }

                // The inner border is drawn one pixel inside the outer one.
                rect.Inflate(-1, -1);

                using (Pen p = new Pen(innerBorderColor))
                {
                    g.DrawRectangle(p, rect);
                }
            }
        }

        /// <summary>
        /// Adds each offset to its channel and clamps the result to 0–255. For example,
        /// (102,206,255) plus (35,24,9) gives (137,230,255). Every call here passes 0 for alpha, so
        /// alpha is kept.
        /// </summary>
        private static Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            int a1 = colorBase.A;
            int r1 = colorBase.R;
            int g1 = colorBase.G;
            int b1 = colorBase.B;

            if (a + a1 > 255)
            {
                a = 255;
            }
            else
            {
                a = Math.Max(a + a1, 0);
            }

            if (r + r1 > 255)
            {
                r = 255;
            }
            else
            {
                r = Math.Max(r + r1, 0);
            }

            if (g + g1 > 255)
            {
                g = 255;
            }
            else
            {
                g = Math.Max(g + g1, 0);
            }

            if (b + b1 > 255)
            {
                b = 255;
            }
            else
            {
                b = Math.Max(b + b1, 0);
            }

            return Color.FromArgb(a, r, g, b);
        }

    }
}
