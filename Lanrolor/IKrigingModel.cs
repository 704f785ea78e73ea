/*
 * Contract for variogram models: range, sill C1, nugget C0, a name and a distance-to-value
 * function.
 */
using System;

namespace Lanrolor
{
    public interface IKrigingModel
    {
        double Range { get; set; }
        double C1 { get; set; }
        double C0 { get; set; }
        string Name { get; }
        double GetValue(double distance);
    }
}
