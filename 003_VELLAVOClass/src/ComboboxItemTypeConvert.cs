using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace VELLAVO.Class
{
    /// <summary>
    /// PropertyGrid 下拉框的类型转换：_hash 把保存的整数值对应到显示的标题，由子类在 GetConvertHash 中填入
    /// </summary>
    public abstract class ComboboxItemTypeConvert : TypeConverter
    {
        protected Hashtable _hash = new Hashtable();

        public ComboboxItemTypeConvert()
        {
            GetConvertHash();
        }

        public abstract void GetConvertHash();

        /// <summary>
        /// 整数键转回属性本身的类型（如 bool）
        /// </summary>
        private static object ToPropertyType(ITypeDescriptorContext context, object key)
        {
            if (context == null || context.PropertyDescriptor == null) return key;
            return Convert.ChangeType(key, context.PropertyDescriptor.PropertyType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList keys = new ArrayList(_hash.Keys);
            keys.Sort();
            for (int i = 0; i < keys.Count; i++) keys[i] = ToPropertyType(context, keys[i]);
            return new StandardValuesCollection(keys);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (DictionaryEntry e in _hash)
                {
                    if (e.Value.ToString() == (string)value) return ToPropertyType(context, e.Key);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && !(value is string))
            {
                object caption = _hash[Convert.ToInt32(value)];
                if (caption != null) return caption.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
