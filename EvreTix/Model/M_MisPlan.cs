/*
 * Holds one MisPlan row; SqlHelper.Insert writes each property to the column of the same name, so
 * property names must match the table's columns, and the string defaults send '' rather than NULL.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 计划 (table MisPlan)
    /// </summary>
    public class M_MisPlan
    {
        public string PlanName { get; set; } = "";
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime EditeTime { get; set; }
        public int Type { get; set; }
        public string Inputer { get; set; } = "";
        public int Department { get; set; }
        public string Content { get; set; } = "";
        public int Version { get; set; }
        public int Status { get; set; }
    }
}
