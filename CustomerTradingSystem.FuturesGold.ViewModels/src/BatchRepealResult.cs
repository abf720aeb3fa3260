/*
 * Holds a batch operation's success count, failure count and a string of failed serial numbers;
 * the constructor and BackToZero set the same starting values, so one instance can be reused
 * across batches.
 */
namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public class BatchRepealResult
    {
        /// <summary>
        /// 批量撒单结果数据类
        /// </summary>
        public BatchRepealResult()
        {
            this.successNum = 0;
            this.failNum = 0;
            this.failSerialNums = "";
        }

        /// <summary>
        /// 结果数据归零
        /// </summary>
        public void BackToZero()
        {
            // Keep these three resets identical to the constructor so that a reused instance
            // starts exactly like a new one.
            this.successNum = 0;
            this.failNum = 0;
            this.failSerialNums = "";
        }

        public int successNum
        {
            get;
            set;
        }

        public int failNum
        {
            get;
            set;
        }

        public string failSerialNums
        {
            get;
            set;
        }
    }
}
