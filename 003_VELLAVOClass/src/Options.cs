namespace VELLAVO.Class
{
    /// <summary>
    /// QuanotraEncoding.ConvertData 的方向：缓冲区转数据，数据转缓冲区
    /// </summary>
    public enum ConvertType
    {
        CTBUFFERTODATA = 0,
        ctDATATOBUFFER = 1
    }
    /// <summary>
    /// 秤数据缓冲区中字段的格式
    /// </summary>
    public enum DataType
    {
        dtASC = 0,
        dtBCD,
        dtBCDE,
        dtBIN,
        dtDATE,
        dtDATETIME,
        dtTIME
    }
    /// <summary>
    /// QuanotraTextBox 的输入类型
    /// </summary>
    public enum QuanotraTextType
    {
        attText = 0,
        attAsc,
        attInt,
        attDouble
    }
    /// <summary>
    /// 页面编辑状态：浏览，新增，编辑，保存，取消
    /// </summary>
    public enum ControlOption
    {
        coBrowse = 0,
        coAppend,
        coEdit,
        coSave,
        coCancel
    }
    /// <summary>
    /// 使用哪个语言文件：标签设计，单品
    /// </summary>
    public enum LanguageOption
    {
        loLabel = 0,
        loPLU = 1
    }
    /// <summary>
    /// 导入的数据来源：文本，Excel
    /// </summary>
    public enum DataTypeOption
    {
        dtoText = 0,
        dtoExcel = 1
    }
    /// <summary>
    /// 导入字段的表达式，数值即数据库 ConvertDataItem.expressions 中保存的值
    /// </summary>
    public enum ExpressionsOption
    {
        eoNull = 0,
        eoExpressionsDecrease = 1,//减
        eoExpressionsExcept = 2,//除
        eoExpressionsPlus = 3,//加
        eoExpressionsRide = 4//乘
    }
}
