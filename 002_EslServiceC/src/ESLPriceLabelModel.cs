using System;
using System.Collections.Generic;

namespace EslServiceC
{
    /// <summary>
    /// Fields rather than properties; Newtonsoft.Json fills public fields by name.
    /// </summary>
    public class RtnInfo
    {
        public int RtnCode;
        public string RtnMsg;
    }

    /// <summary>
    /// 上传价签图片结果
    /// </summary>
    public class ESLResult
    {
        /// <summary>
        /// Lower-case names so the JSON keys reach the browser as "code" and "message".
        /// </summary>
        public int code { get; set; }
        public string message { get; set; }

    }


    /// <summary>
    /// The whole object is re-serialized and forwarded on submit, so a property the controller
    /// expects must exist here or its value is dropped.
    /// </summary>
    public class ESLPriceLabelModel
    {
        /// <summary>
        /// 价签编号
        /// </summary>
        public string LabelSerialNo { get; set; }

        /// <summary>
        /// 价签名
        /// </summary>
        public string LabelName { get; set; }

        /// <summary>
        /// 价签类型
        /// </summary>
        public int? LabelType { get; set; }

        /// <summary>
        /// 价签尺寸
        /// </summary>
        public int? LabelSize { get; set; }

        /// <summary>
        /// 分辨率
        /// </summary>
        public string Resolution { get; set; }

        /// <summary>
        /// PORT口
        /// </summary>
        public int? Port { get; set; }

        /// <summary>
        /// 基站编号
        /// </summary>
        public string StationID { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string StockID { get; set; }

        /// <summary>
        /// 商品SKU
        /// </summary>
        public int? GoodsShelves { get; set; }

        /// <summary>
        /// 价签模板
        /// </summary>
        public int? LabelTemplate { get; set; }

        /// <summary>
        /// 连接IP
        /// </summary>
        public string IpAddr { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? Status { get; set; }


        /// <summary>
        /// 条码1
        /// </summary>
        public string Barcode1 { get; set; }

        /// <summary>
        /// 条码2
        /// </summary>
        public string Barcode2 { get; set; }

        /// <summary>
        /// 条码3
        /// </summary>
        public string Barcode3 { get; set; }

        /// <summary>
        /// 条码4
        /// </summary>
        public string Barcode4 { get; set; }


        /// <summary>
        /// PLU名称1
        /// </summary>
        public string PluName1 { get; set; }

        /// <summary>
        /// PLU名称2
        /// </summary>
        public string PluName2 { get; set; }

        /// <summary>
        /// PLU名称3
        /// </summary>
        public string PluName3 { get; set; }

        /// <summary>
        /// PLU名称4
        /// </summary>
        public string PluName4 { get; set; }

        /// <summary>
        /// SPEEDCODE1
        /// </summary>
        public string SpeedCode1 { get; set; }

        /// <summary>
        /// SPEEDCODE2
        /// </summary>
        public string SpeedCode2 { get; set; }

        /// <summary>
        /// SPEEDCODE3
        /// </summary>
        public string SpeedCode3 { get; set; }

        /// <summary>
        /// SPEEDCODE4
        /// </summary>
        public string SpeedCode4 { get; set; }




        /// <summary>
        /// 状态：0提交到中心，1中心已执行，2刷新中，3更新失败，4刷新超过最大重试值
        /// </summary>
        public int? SyncState { get; set; }

        /// <summary>
        /// 提交或执行时间
        /// </summary>
        public DateTime? SyncTime { get; set; }

        /// <summary>
        /// 电量
        /// </summary>
        public int? ElectricSpace { get; set; }

        /// <summary>
        /// 电压
        /// </summary>
        public float? Voltage { get; set; }

        /// <summary>
        /// 场强
        /// </summary>
        public float? FieldStrength { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? DCreate { get; set; }


        /// <summary>
        /// 创建人员
        /// </summary>
        public string EmpId { get; set; }


        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? DModify { get; set; }


        /// <summary>
        /// 修改人员
        /// </summary>
        public string MEmpId { get; set; }

        /// <summary>
        /// 重试次数
        /// </summary>
        public int Retries { get; set; }

        /// <summary>
        /// Not nullable like most fields, so when it is missing from the request it is sent to the
        /// controller as false.
        /// </summary>
        public bool ForceFresh { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Content { get; set; }


        /// <summary>
        /// 是否广告
        /// </summary>
        public bool IsAD { get; set; }

    }

    /// <summary>
    /// PLU查询实体类
    /// </summary>
    public class AIQueryPluInfo
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Bcode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string PluName { get; set; }

        /// <summary>
        /// 查价码
        /// </summary>
        public string SpeedCode { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? MemberPrice { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string Spec { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImagePath { get; set; }


    }

    /// <summary>
    /// PLU查询分页返回实体类
    /// </summary>
    public class QueryPluTake
    {
        /// <summary>
        /// 返回商料列表
        /// </summary>
        public List<AIQueryPluInfo> TakePlus { get; set; }

        /// <summary>
        /// 下一页是否有数据
        /// </summary>
        public bool HasNextPage { get; set; }
    }

    /// <summary>
    /// PLU查询分页请求体
    /// </summary>
    public class QueryPluTakeRequest
    {
        /// <summary>
        /// 查价码
        /// </summary>
        public string SpeedCode { get; set; }

        /// <summary>
        /// 指定查询的起始位置
        /// </summary>
        public int Tip { get; set; }

        /// <summary>
        /// 每页条数
        /// </summary>
        public int Take { get; set; }


    }


    /// <summary>
    /// 图片请求体
    /// </summary>
    public class ImageRequest
    {
        /// <summary>
        /// 商品SKU，需要保存的图片的名称或者删除的图片名称
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// Base64字符串，当前为：data:image/png;base64,iVBORw0KGgoAAAANSU........
        /// </summary>
        public string base64string { get; set; }


        /// <summary>
        /// Forwarded to the controller unchanged; this service never reads it.
        /// </summary>
        public string suffix { get; set; }
    }

    /// <summary>
    /// 操作图片后返回体
    /// </summary>
    public class ActionResult
    {
        //1表示成功
        //2表示保存文件失败
        //3表示删除失败
        //4表示token验证失败
        public int code { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string url { get; set; }



    }
}
