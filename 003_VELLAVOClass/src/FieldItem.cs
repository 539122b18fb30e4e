/*
 * Holds one column mapping for an import: the target field's position, name and type name, the
 * 1-based source column it reads from (ExteriorFieldIndex, where 0 means none), an expression
 * option and a string value. FieldValue is both the configured default and the working value,
 * because the importer overwrites it row by row. Every field starts at zero, an empty string or
 * eoNull, so a new item is unmapped and applies no expression.
 */
namespace VELLAVO.Class
{
    /// <summary>
    /// 转换设置-字段
    /// </summary>
    public class FieldItem
    {
        private int fieldindex = 0;
        private string fieldname = "";
        private int exteriorfieldindex = 0;
        private string exteriorfieldname = "";
        private ExpressionsOption expressions = ExpressionsOption.eoNull;
        private string fieldvalue = "";
        /// <summary>
        /// Holds a .NET type name such as System.Int64 or System.String, as produced by
        /// DataColumn.DataType.ToString(). The importer compares it as text to pick blank defaults
        /// and to decide whether the SQL value is quoted.
        /// </summary>
        private string fieldtype = "";

        public string FieldType
        {
            get
            {
                return this.fieldtype;
            }
            set
            {
                this.fieldtype = value;
            }
        }
        public int FieldIndex
        {
            get
            {
                return this.fieldindex;
            }
            set
            {
                this.fieldindex = value;
            }
        }
        public string FieldName
        {
            get
            {
                return this.fieldname;
            }
            set
            {
                this.fieldname = value;
            }
        }
        public int ExteriorFieldIndex
        {
            get
            {
                return this.exteriorfieldindex;
            }
            set
            {
                this.exteriorfieldindex = value;
            }
        }
        public string ExteriorFieldName
        {
            get
            {
                return this.exteriorfieldname;
            }
            set
            {
                this.exteriorfieldname = value;
            }
        }
        public ExpressionsOption Expressions
        {
            get
            {
                return this.expressions;
            }
            set
            {
                this.expressions = value;
            }
        }
        public string FieldValue
        {
            get
            {
                return this.fieldvalue;
            }
            set
            {
                this.fieldvalue = value;
            }
        }
    }
}
