using System;
using System.Collections.Generic;
using System.Data;

namespace VELLAVO.Class
{
    /// <summary>
    /// 重量单位
    /// </summary>
    public class UnitWeightItem
    {
        private int id = 0;
        private string caption = "";
        public int Id { get { return id; } set { id = value; } }
        public string Caption { get { return caption; } set { caption = value; } }
    }
    /// <summary>
    /// 重量单位列表，读自数据库表 UnitWeight
    /// </summary>
    public class UnitWeightItems : List<UnitWeightItem>
    {
        DbClass db1 = new DbClass();
        public void Load()
        {
            Clear();
            DataTable dt = new DataTable();
            dt = db1.ReadRows(dt, "select id,caption from UnitWeight order by id");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                UnitWeightItem item = new UnitWeightItem();
                item.Id = Convert.ToInt32(dt.Rows[i]["id"]);
                item.Caption = dt.Rows[i]["caption"].ToString();
                Add(item);
            }
        }
    }
}
