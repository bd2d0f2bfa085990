/*
 * Marker attribute allowed only on properties; it holds no data, so code can only test whether a
 * property has it.
 */
using System;

namespace Prironor.DataModel.Attributes
{
    /// <summary>
    /// 算法参数特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AlgoParamAttribute : Attribute
    {
        public AlgoParamAttribute()
            : base()
        { 
        }
    }
}
