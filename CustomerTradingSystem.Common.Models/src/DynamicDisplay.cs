/*
 * One row of confirmation details, holding a name and its value, both as strings.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 确认信息中的一行：名称与值
    /// </summary>
    public class DynamicDisplay
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
