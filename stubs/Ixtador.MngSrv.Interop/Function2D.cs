// Stand-in for the host's managed server: a function through points, each child's value "x y".
using Ixtador;
using System;
using System.Globalization;
using System.Linq;

namespace ixtador.mngsrv.impl
{
    /// <summary>
    /// Linear between the points and constant beyond the ends.
    /// </summary>
    public class Function2D : IFn2D
    {
        private readonly double[][] points;

        internal Function2D(IOC oc)
        {
            points = oc.Children
                .Select(child => child.GetValue<string>().Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    .Select(text => double.Parse(text, CultureInfo.InvariantCulture)).ToArray())
                .OrderBy(point => point[0]).ToArray();
        }

        public double Calculate(double x)
        {
            if (x <= points[0][0])
                return points[0][1];
            for (int i = 1; i < points.Length; ++i)
                if (x <= points[i][0])
                {
                    double[] a = points[i - 1], b = points[i];
                    return a[1] + (b[1] - a[1]) * (x - a[0]) / (b[0] - a[0]);
                }
            return points[points.Length - 1][1];
        }

        public void Dispose()
        {
        }
    }
}
