namespace CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels
{
    public class ActiveAccrualViewModel : MetalAccrualViewModel
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public ActiveAccrualViewModel()
        {
            // Fixed to the MetalAccrual product; every settings lookup below is keyed by
            // MetalAccrual.ToString().
            CurrentProduct = Common.Models.Products.MetalAccrual;
            // A price mode already loaded for MetalAccrual wins over the default. Otherwise the current
            // default is saved to user config and recorded in both the runtime and saved maps, so
            // the next view starts from the same value.
            if (Common.Models.GlobalValues.RunPriceMode.ContainsKey(Common.Models.Products.MetalAccrual.ToString()))
            {
                this.PriceMode = Common.Models.GlobalValues.RunPriceMode[Common.Models.Products.MetalAccrual.ToString()];
            }
            else
            {
                Common.ViewModels.UserDataUtility.SaveUserDataConfig(Common.ViewModels.UserDataUtility.MetalAccrualPriceModeKey, PriceMode);
                // The key was found missing above, but each write still checks before Add, because
                // Add throws on a duplicate key.
                if (Common.Models.GlobalValues.RunPriceMode.ContainsKey(Common.Models.Products.MetalAccrual.ToString()))
                {
                    Common.Models.GlobalValues.RunPriceMode[Common.Models.Products.MetalAccrual.ToString()] = PriceMode;
                }
                else
                {
                    Common.Models.GlobalValues.RunPriceMode.Add(Common.Models.Products.MetalAccrual.ToString(), PriceMode);
                }
                if (Common.Models.GlobalValues.SavedPriceMode.ContainsKey(Common.Models.Products.MetalAccrual.ToString()))
                {
                    Common.Models.GlobalValues.SavedPriceMode[Common.Models.Products.MetalAccrual.ToString()] = PriceMode;
                }
                else
                {
                    Common.Models.GlobalValues.SavedPriceMode.Add(Common.Models.Products.MetalAccrual.ToString(), PriceMode);
                }
            }
            // The chart price position is only taken over when one was stored; otherwise the value
            // the base class holds is kept.
            if (Common.Models.GlobalValues.RunPicPricePosition.ContainsKey(Common.Models.Products.MetalAccrual.ToString()))
            {
                this.PicPricePosition = Common.Models.GlobalValues.RunPicPricePosition[Common.Models.Products.MetalAccrual.ToString()];
            }

            // Runs last, so initialisation sees the product, price mode and position set above.
            InitViewModel();
        }

        private void WriteRuntimeLog(string msg)
        {
            Common.ViewModels.LogHelper.WriteRuntimeLog("[ActiveAccrualViewModel] " + msg);
        }
    }
}
