/*
 * Natural cubic spline through points kept sorted by x. PreCompute fills the second derivatives y2
 * lazily, on the first Interpolate after the point set changes. Interpolate then finds the
 * enclosing interval by binary search and evaluates the cubic there. Add drops the cached y2 so
 * the next Interpolate recomputes it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Utils;

namespace NewScp.Utility
{
    public sealed class SplineInterpolator
    {
        //The data also use sorted list to store
        private System.Collections.Generic.SortedList<double, double> points = new System.Collections.Generic.SortedList<double, double>();
        public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return points.Count; } }

        //Y-axis  2nd derivative
        private double[] y2;

        //	Adding data point
        //	must insure added into ascending order and all Xi are distinct
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(double x, double y)
        {

            // Points may be added in any order; the sorted list keeps them ascending by x, and a
            // repeated x replaces its y.
            points[x] = y;
            y2 = null;
        }

        //	Clear all data
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            points.Clear();
        }

        //	The interpolation function
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double Interpolate(double x)
        {
            if (y2 == null)
            {
                //最开始使用函数进行预处理
                PreCompute();
            }
            //Temp value to store all limit and sub limit index for fast computation
            ////Using binary search to find the given x's very near boundary index
            System.Collections.Generic.IList<double> x_list = points.Keys;
            System.Collections.Generic.IList<double> y_list = points.Values;
            int n = y_list.Count;
            int klo = 0; //left boundary value
            // Needs at least two points so that h is nonzero. With xs 0,1,2,3 and x 1.5, k 1 gives
            // klo 1 and k 2 gives khi 2. An x outside the range uses the first or last interval
            // and extrapolates.
            int khi = n - 1; //right
            //进行二分查找寻得边界点序号
            while (khi - klo > 1)
            {
                int k = (khi + klo) >> 1; //divider
                if (x_list[k] > x)		//if midpoint larger, then left boundary could  shrink to half
                    khi = k;
                else					//if smaller, then right boundary can shrink to half
                    klo = k;
            }
            double h = x_list[khi] - x_list[klo];
            // a and b weigh the two ends and sum to 1: x 1.5 on [1,2] gives 0.5 each. The y2 term
            // then adds the curvature.
            double a = (x_list[khi] - x) / h;
            double b = (x - x_list[klo]) / h;
            //yp=aiyi+bi y(i+1)+1/6*((ai*ai*ai-ai)*yi''+(bi*bi*bi-bi)*y(i+1)'');
            return ((a * y_list[klo] + b * y_list[khi]) +
                ((a * a * a - a) * y2[klo] + (b * b * b - b) * y2[khi]) * (h * h) / 6.0);
        }

        //Mainly to compute the 2nd derivative of the Y-value
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreCompute()
        {
            int n = points.Count;
            double[] u = new double[n];
            System.Collections.Generic.IList<double> x_list = points.Keys;
            System.Collections.Generic.IList<double> y_list = points.Values;
            y2 = new double[n];

            // Natural boundary: y2 is zero at both ends. The first loop is the forward sweep of
            // the tridiagonal system, with u holding the reduced right side; the second loop
            // back-substitutes from the end.
            u[0] = y2[0] = 0;
            for (int i = 1; i < n - 1; i++)
            {

                double p1 = x_list[i + 1] - x_list[i - 1];
                double p2 = (x_list[i] - x_list[i - 1]) / p1;
                double p = p2 * y2[i - 1] + 2.0;
                y2[i] = (p2 - 1.0) / p;
                double q = (y_list[i + 1] - y_list[i]) / (x_list[i + 1] - x_list[i]) - (y_list[i] - y_list[i - 1]) / (x_list[i] - x_list[i - 1]);
                u[i] = (6.0 * q / p1 - p2 * u[i - 1]) / p;
            }
            y2[n - 1] = 0;
            for (int k = n - 2; k >= 0; k--)
            {
                y2[k] = y2[k] * y2[k + 1] + u[k];
            }
        }

    }
}
