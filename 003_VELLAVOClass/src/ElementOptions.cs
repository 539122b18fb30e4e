namespace VELLAVO.Class
{
    /// <summary>
    /// 标签字段类别：elt… 为字段目录（Element）的分组，其后为属性表（PropertyPeriodBars）的种类。
    /// 语言文件 [Elements] 以本枚举的数值为键，保存的布局以成员名为键，所以两者都不能改动。
    /// </summary>
    public enum ElementLabelType
    {
        eltNull = 0,
        eltBarcode,
        eltWeight,
        eltPrice,
        eltDate,
        eltTime,
        eltNumber,
        eltText,
        eltMltOther,
        eltTable,
        eltImage,
        eltNutrition,
        eltTextCode,
        eltHardwareInfo,
        eltESL,
        eltOLDLabel1,
        eltOLDLabel2,
        eltOLDLabel3,
        eltOLDLabel4,
        eltOLDLabel5,
        eltOLDLabel6,
        Barcode,
        TwoDimCode,
        Label,
        TextLabel,
        DateLabel,
        TimeLabel,
        NumberLabel,
        CountLabel,
        ClockLabel,
        BitLabel,
        BitsLabel,
        TextFileLabel,
        MultiTextLabel,
        FormText,
        FormTable,
        ImageFile,
        StaticTextLabel,
        TextNoLabel,
        ET永久航标,
        ET临时镜像航标,
        ET单一临时镜像航标,
        ET临时航标,
        ET单一临时航标
    }
    /// <summary>
    /// 标签版本：新秤(M3)，旧秤(3.3V,5V)
    /// </summary>
    public enum LabelVersion
    {
        lvM3Label = 0,
        lvOLDLabel = 1
    }
    /// <summary>
    /// 字段数据选项：普通，文本，表格，图像
    /// </summary>
    public enum LabelDataOption
    {
        ldoNULL = 0,
        ldoText,
        ldoTable,
        ldoImage
    }
    /// <summary>
    /// 时间格式选项
    /// </summary>
    public enum TimeFormatOption
    {
        NULL = 0,
        hhmmss
    }
    /// <summary>
    /// 日期格式选项
    /// </summary>
    public enum DateFormatOption
    {
        NULL = 0,
        YYYYMMDD
    }
    /// <summary>
    /// 渐变方式选项
    /// </summary>
    public enum EddyOption
    {
        eo0 = 0
    }
}
