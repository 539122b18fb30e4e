using System;
using System.Globalization;

namespace VELLAVO.Class
{
    /// <summary>
    /// 导入字段的表达式：把 "a运算符b" 形式的 FieldValue 换成运算结果，其他值不变
    /// </summary>
    public abstract class ExpressionsItem
    {
        protected abstract char Operator { get; }
        protected abstract decimal Calculate(decimal a, decimal b);

        public void Execute(FieldItem e)
        {
            string value = e.FieldValue.Trim();
            int p = value.IndexOf(Operator, 1 < value.Length ? 1 : 0);
            if (p <= 0) return;
            decimal a, b;
            if (!decimal.TryParse(value.Substring(0, p), NumberStyles.Float, CultureInfo.InvariantCulture, out a)) return;
            if (!decimal.TryParse(value.Substring(p + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out b)) return;
            try
            {
                e.FieldValue = Calculate(a, b).ToString(CultureInfo.InvariantCulture);
            }
            catch (DivideByZeroException)
            {
            }
        }
    }
    /// <summary>
    /// 减
    /// </summary>
    public class ExpressionsDecrease : ExpressionsItem
    {
        protected override char Operator { get { return '-'; } }
        protected override decimal Calculate(decimal a, decimal b) { return a - b; }
    }
    /// <summary>
    /// 除
    /// </summary>
    public class ExpressionsExcept : ExpressionsItem
    {
        protected override char Operator { get { return '/'; } }
        protected override decimal Calculate(decimal a, decimal b) { return a / b; }
    }
    /// <summary>
    /// 加
    /// </summary>
    public class ExpressionsPlus : ExpressionsItem
    {
        protected override char Operator { get { return '+'; } }
        protected override decimal Calculate(decimal a, decimal b) { return a + b; }
    }
    /// <summary>
    /// 乘
    /// </summary>
    public class ExpressionsRide : ExpressionsItem
    {
        protected override char Operator { get { return '*'; } }
        protected override decimal Calculate(decimal a, decimal b) { return a * b; }
    }
}
