using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 计划内容 (table MisInfo): Type 2 日计划, 1 小结, 11 文件
    /// </summary>
    public class M_MisInfo
    {
        public int ProID { get; set; }
        public int MID { get; set; }
        public string Title { get; set; } = "";
        public string Content { get; set; } = "";
        public DateTime CreateTime { get; set; }
        public int Type { get; set; }
        public string Inputer { get; set; } = "";
    }
}
