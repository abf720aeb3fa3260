/*
 * Trade-area logic of FuturesGoldViewModel. It sets up order types and the selected product, saves
 * a default product through a request, fetches holding average prices, and turns the position
 * response into a DataTable with column headers. The position response is cached in
 * FuturesGoldProResponse and the parsed result is copied to Account_Pro. GetProAmt and
 * RefreshPositionProfit read column positions from ProductIcollEx to find fields in each row.
 * Pro_SetTradeInfo copies a holding's product, direction and amount into the trade fields while
 * Account_Pro_IsPC is true. Profit refresh recomputes one row's profit columns from the latest
 * quote midprice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public partial class FuturesGoldViewModel : ViewModelBase
    {
        #region 交易区初始化

        /// <summary>
        /// 初始化交易区：可交易品种、默认品种及委托类别（普通、止损、条件，顺序与下单面板的页签一致）
        /// </summary>
        private void InitTradeData()
        {
            // The list is rebuilt on each call, and CurApply_Type is reset to the first entry.
            AllApply_Type = new List<Apply_Type>();
            AllApply_Type.Add(new Apply_Type(0, "普通委托"));
            AllApply_Type.Add(new Apply_Type(1, "止损委托"));
            AllApply_Type.Add(new Apply_Type(2, "条件委托"));
            CurApply_Type = AllApply_Type[0];

            // When TradeProducts is null or empty, neither DefaultProductPosition nor
            // Trade_SelectedProduct is set.
            TradeProducts = FuturesGoldValues.FuturesGoldTradeProducts;
            if (TradeProducts != null && TradeProducts.Count > 0)
            {
                //默认品种不在列表中时选第一个品种
                int position = 0;
                // Linear search by prodcode; the first match wins. Example: prodcodes A, B, C with
                // default B give position 1, and a default not in the list keeps position 0.
                for (int i = 0; i < TradeProducts.Count; i++)
                {
                    if (TradeProducts[i].prodcode == FuturesGoldValues.FuturesGoldDefaultType)
                    {
                        position = i;
                        break;
                    }
                }
                DefaultProductPosition = position;
                Trade_SelectedProduct = TradeProducts[position];
            }
        }

        /// <summary>
        /// 把当前选中的品种设为默认品种
        /// </summary>
        public void SetDefaultProduct()
        {
            //已是默认品种时“设为默认”不可点
            if (Trade_SelectedProduct == null || IsDefaultProduct)
            {
                return;
            }
            // A null response counts as a timeout or network failure: it is logged and NetError is
            // shown.
            FuturesGoldSetDefaultTradeResultResponse response = FuturesGoldRequest.FuturesGoldSetDefaultTradeResultRequest(Trade_SelectedProduct.prodcode);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[SetDefaultProduct]异常。futuresGoldSetDefaultTradeResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // Only TradeFlag "0" updates local state, so a failed request leaves
            // FuturesGoldDefaultType and IsDefaultProduct unchanged.
            if (response.TradeFlag == "0")
            {
                FuturesGoldValues.FuturesGoldDefaultType = Trade_SelectedProduct.prodcode;
                // IndexOf returns -1 if the selected product is not in TradeProducts.
                // DefaultProductPosition then keeps its old value, while the default code is still
                // updated.
                int position = TradeProducts.IndexOf(Trade_SelectedProduct);
                if (position >= 0)
                {
                    DefaultProductPosition = position;
                }
                IsDefaultProduct = true;
            }
            else
            {
                // A non-"0" flag is only logged; no message is shown to the user.
                WriteRuntimeLog("调用方法[SetDefaultProduct]异常。futuresGoldSetDefaultTradeResultResponse返回TradeFlag不为0。");
            }
        }

        #endregion

        #region 均价

        /// <summary>
        /// 计算均价试算请求的TranFlag：1 多头均价，2 空头均价
        /// </summary>
        /// <param name="avgPriceType">0：均价（按交易方向，买入开仓、卖出平仓取多头，卖出开仓、买入平仓取空头） 1：多头均价 2：空头均价</param>
        public int CountTranflag(int avgPriceType)
        {
            // 1 and 2 are returned unchanged. Any other value, not just 0, falls through to the
            // trade direction. Example: with Trade_Orientation equal to LimitSell_SubTrade the
            // result is 1, and any orientation other than Long_Trade or LimitSell_SubTrade gives
            // 2.
            if (avgPriceType == 1 || avgPriceType == 2)
            {
                return avgPriceType;
            }
            if (Trade_Orientation == (int)TradeType.Long_Trade || Trade_Orientation == (int)TradeType.LimitSell_SubTrade)
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// 查询持仓均价。方式三（TradeWay_Flag为2）显示在“均价”处，其他方式按TranFlag显示在多头或空头均价处
        /// </summary>
        /// <param name="tranFlag">CountTranflag的结果</param>
        public void GetTradeAvgPrice(int tranFlag)
        {
            if (Trade_SelectedProduct == null)
            {
                return;
            }
            FuturesGoldCountPriceResponse response = FuturesGoldRequest.FuturesGoldCountPriceRequest(Trade_SelectedProduct.prodcode, tranFlag.ToString());
            //结果一返回0时，结果二为标志，以其再次请求当前页取结果
            if (response != null && response.TradeFlag == "0" && response.Result1 == "0" && !string.IsNullOrEmpty(response.Result2))
            {
                // At most one extra request is made, with Result2 sent in place of tranFlag. Its
                // response replaces the first one and passes through the same checks below.
                // Example: a first reply of TradeFlag "0", Result1 "0", Result2 "X" leads to a
                // second request with "X".
                response = FuturesGoldRequest.FuturesGoldCountPriceRequest(Trade_SelectedProduct.prodcode, response.Result2);
            }
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetTradeAvgPrice]异常。futuresGoldCountPriceResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[GetTradeAvgPrice]异常。futuresGoldCountPriceResponse返回TradeFlag不为0。");
                return;
            }
            // A successful reply with an empty Result1 is shown as GetTradeAvgPriceError.
            if (string.IsNullOrEmpty(response.Result1))
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.GetTradeAvgPriceError);
                return;
            }

            // TradeWay_Flag 2 writes Trade_AvgPrice whatever tranFlag is. Otherwise tranFlag 1
            // writes the long average and any other value writes the short one. Each branch also
            // sets its paired visibility property to Collapsed.
            if (TradeWay_Flag == 2)
            {
                Trade_AvgPrice = response.Result1;
                Trade_AvgPriceVisibility = Visibility.Collapsed;
            }
            else if (tranFlag == 1)
            {
                Trade_dtAvgPrice = response.Result1;
                Trade_dtAvgPriceVisibility = Visibility.Collapsed;
            }
            else
            {
                Trade_ktAvgPrice = response.Result1;
                Trade_ktAvgPriceVisibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region 持仓

        /// <summary>
        /// 获取持仓数据
        /// 返回：[0] DataTable，[1] 列头List&lt;CustomDataHeader&gt;，[2] FuturesGoldPro_ProductIcollEx（各字段为列序号）；失败时为空列表
        /// </summary>
        /// <param name="isShowMessage">是否提示网络异常</param>
        /// <param name="isRequest">是否重新请求持仓信息（否则用上次的回包）</param>
        public List<object> GetProData(bool isShowMessage, bool isRequest)
        {
            List<object> result = new List<object>();
            // The cached response is reused only when isRequest is false and a previous response
            // exists.
            if (isRequest || FuturesGoldProResponse == null)
            {
                FuturesGoldProResponse = FuturesGoldRequest.FuturesGoldProRequest(isShowMessage);
            }
            // Read once into a local, so the rest of the method works on a single response object.
            FuturesGoldProResponse futuresGoldProResponse = FuturesGoldProResponse;
            if (futuresGoldProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。futuresGoldProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (futuresGoldProResponse.TradeFlag == "0" || futuresGoldProResponse.TradeFlag == "8")
            {
                // TradeFlag "8" is handled like success and also stores NoDataTips in
                // Account_Pro_NoDataTips.
                if (futuresGoldProResponse.TradeFlag == "8")
                {
                    Account_Pro_NoDataTips = futuresGoldProResponse.NoDataTips;
                }
                DataTable datatable = new DataTable();
                List<CustomDataHeader> header = new List<CustomDataHeader>();
                if (futuresGoldProResponse.ProductIcoll != null)
                {
                    int i = 0;
                    //首行为列头“序号|是否显示|名称#…”，其后为数据行
                    foreach (FuturesGoldPro_ProductIcoll m in futuresGoldProResponse.ProductIcoll)
                    {
                        if (i == 0)
                        {
                            // Each entry has the form index|flag|name. The flag goes through int
                            // to bool, so nonzero means true, and the name is both the DataColumn
                            // name and the header text. Example: "0|1|X" gives CustomDataHeader(0,
                            // true, "X").
                            foreach (string h in m.Data.Split('#'))
                            {
                                string[] arrH = h.Split('|');
                                datatable.Columns.Add(new DataColumn(arrH[2], typeof(string)));
                                header.Add(new CustomDataHeader(Convert.ToInt32(arrH[0]), Convert.ToBoolean(Convert.ToInt32(arrH[1])), arrH[2]));
                            }
                        }
                        else
                        {
                            // Fields fill columns by position, so their order must match the
                            // header order. When a row has fewer fields than there are columns,
                            // the trailing columns stay DBNull.
                            string[] arrRow = m.Data.Split('#');
                            DataRow newRow = datatable.NewRow();
                            for (int j = 0; j < arrRow.Length; j++)
                            {
                                newRow[j] = arrRow[j];
                            }
                            datatable.Rows.Add(newRow);
                        }
                        i++;
                    }
                }
                // On success the result holds three items in this fixed order. GetProAmt casts
                // items 0 and 2 by index.
                result.Add(datatable);
                result.Add(header);
                result.Add(futuresGoldProResponse.ProductIcollEx);
            }
            else
            {
                WriteRuntimeLog("调用方法[GetProData]异常。futuresGoldProResponse返回TradeFlag不为0。");
            }
            //保存持仓数据，供下单时判断（交易成功后清空）
            Account_Pro = new List<object>(result);
            return result;
        }

        /// <summary>
        /// 当前品种的可平仓数量
        /// </summary>
        /// <param name="isRealTimeData">true：重新查询持仓 false：用已保存的持仓数据</param>
        /// <param name="proType">1：多头持仓（卖出平仓） 2：空头持仓（买入平仓）</param>
        /// <returns>可平数量；-1为出错</returns>
        public double GetProAmt(bool isRealTimeData, int proType)
        {
            List<object> proData;
            if (isRealTimeData)
            {
                proData = GetProData(false, true);
            }
            else
            {
                proData = Account_Pro;
            }
            // -1 means an error: missing or failed data, or no selected product. 0 is returned
            // separately when the data is valid but no row matches.
            if (proData == null || proData.Count == 0 || Trade_SelectedProduct == null)
            {
                return -1;
            }
            DataTable datatable = (DataTable)proData[0];
            FuturesGoldPro_ProductIcollEx productIcollEx = (FuturesGoldPro_ProductIcollEx)proData[2];
            if (productIcollEx == null)
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。FuturesGoldPro_ProductIcollEx为null。");
                return -1;
            }
            int codeIndex;
            int usefulIndex;
            // Column indexes arrive as strings. heyuedaima gives the product column. proType 1
            // picks firstBuyUseful, and any other value picks firstSellUseful.
            if (!int.TryParse(productIcollEx.heyuedaima, out codeIndex)
                || !int.TryParse(proType == 1 ? productIcollEx.firstBuyUseful : productIcollEx.firstSellUseful, out usefulIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。FuturesGoldPro_ProductIcollEx中返回的列序号非法。");
                return -1;
            }
            foreach (DataRow dr in datatable.Rows)
            {
                // Checked on each row, because the indexes come from the response and are not tied
                // to the table's width.
                if (codeIndex >= dr.ItemArray.Length || usefulIndex >= dr.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。FuturesGoldPro_ProductIcollEx中返回的列序号超出列数。");
                    return -1;
                }
                // Matched against the selected product's typeID; the first matching row decides
                // the result.
                if (dr[codeIndex].ToString() == Trade_SelectedProduct.typeID)
                {
                    double amt;
                    // Thousands separators are removed before parsing, for example "1,200" becomes
                    // 1200.
                    if (double.TryParse(dr[usefulIndex].ToString().Replace(",", string.Empty), out amt))
                    {
                        return amt;
                    }
                    WriteRuntimeLog("调用方法[GetProAmt]异常。持仓可用数量非法。值为：" + dr[usefulIndex].ToString());
                    return -1;
                }
            }
            //无该品种持仓
            return 0;
        }

        /// <summary>
        /// 持仓平仓：把持仓的品种、平仓方向和可平数量带入交易区
        /// </summary>
        /// <param name="myPro">持仓（typeID及可平数量）</param>
        /// <param name="orientation">21：卖出平仓（多头持仓，取firstBuyUseful） 11：买入平仓（空头持仓，取firstSellUseful）</param>
        public void Pro_SetTradeInfo(MyPro myPro, int orientation)
        {
            FuturesGoldTradeProduct product = null;
            if (TradeProducts != null)
            {
                // The product is found by typeID; with no match, Pro_Error1 is shown and nothing
                // changes.
                foreach (FuturesGoldTradeProduct item in TradeProducts)
                {
                    if (item.typeID == myPro.typeID)
                    {
                        product = item;
                        break;
                    }
                }
            }
            if (product == null)
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Pro_Error1);
                return;
            }
            // LimitSell_SubTrade uses firstBuyUseful and every other orientation uses
            // firstSellUseful. Example: "2,000" parses to 2000.
            string useful = orientation == (int)TradeType.LimitSell_SubTrade ? myPro.firstBuyUseful : myPro.firstSellUseful;
            double amt;
            if (string.IsNullOrEmpty(useful) || !double.TryParse(useful.Replace(",", string.Empty), out amt))
            {
                WriteRuntimeLog("调用方法[Pro_SetTradeInfo]异常。持仓可用数量非法。值为：" + useful);
                CTSMessageBox.Show(FuturesGoldTipMessages.Pro_Error1);
                return;
            }
            // A zero or negative closable amount stops here with Trade_CheckError9 and leaves the
            // trade fields untouched.
            if (amt <= 0)
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError9);
                return;
            }

            //Account_Pro_IsPC为true期间的变化来自持仓平仓，图块据此跟随
            Account_Pro_IsPC = true;
            Trade_SelectedProduct = product;
            Trade_Orientation = orientation;
            // Written without separators, for example 2000 becomes "2000".
            Trade_TransAmt = amt.ToString();
            Trade_TransAmtFocus = true;
            Account_Pro_IsPC = false;
        }

        /// <summary>
        /// 按最新价刷新一行持仓的浮动盈亏（多头：(最新价-均价)×手数，空头：(均价-最新价)×手数，再按每手数量及价格单位折算）
        /// </summary>
        /// <param name="dr">持仓列表中的一行</param>
        public void RefreshPositionProfit(DataRow dr)
        {
            FuturesGoldProResponse futuresGoldProResponse = FuturesGoldProResponse;
            // Returns without logging when data is missing, unlike GetProAmt.
            if (dr == null || futuresGoldProResponse == null || futuresGoldProResponse.ProductIcollEx == null)
            {
                return;
            }
            FuturesGoldPro_ProductIcollEx productIcollEx = futuresGoldProResponse.ProductIcollEx;
            int codeIndex;
            if (!int.TryParse(productIcollEx.heyuedaima, out codeIndex) || codeIndex >= dr.ItemArray.Length)
            {
                return;
            }
            // The heyuedaima column value is used both to look up the quote and to match prodName
            // in TradeProducts.
            string prodName = dr[codeIndex].ToString();
            Quote quote = GetFuturesGoldQuoteByProductName(prodName);
            double price;
            // The quote's midprice serves as the latest price; a missing quote or an unparsable
            // price leaves the row unchanged.
            if (quote == null || !double.TryParse(quote.midprice, out price))
            {
                return;
            }
            FuturesGoldTradeProduct product = null;
            if (TradeProducts != null)
            {
                foreach (FuturesGoldTradeProduct item in TradeProducts)
                {
                    if (item.prodName == prodName)
                    {
                        product = item;
                        break;
                    }
                }
            }
            if (product == null)
            {
                return;
            }
            // Called once per side: long with direction 1 and short with -1, each using its own
            // three column indexes.
            RefreshProfitColumn(dr, productIcollEx.FirstBuy, productIcollEx.FirstBuyAverage, productIcollEx.FirstBuyProfit, price, 1, product);
            RefreshProfitColumn(dr, productIcollEx.FirstSell, productIcollEx.FirstSellAverage, productIcollEx.FirstSellProfit, price, -1, product);
        }

        /// <summary>
        /// 刷新一个方向的盈亏列
        /// </summary>
        /// <param name="amtColumn">手数列序号</param>
        /// <param name="avgColumn">均价列序号</param>
        /// <param name="profitColumn">盈亏列序号</param>
        /// <param name="price">最新价</param>
        /// <param name="direction">1：多头 -1：空头</param>
        private void RefreshProfitColumn(DataRow dr, string amtColumn, string avgColumn, string profitColumn, double price, int direction, FuturesGoldTradeProduct product)
        {
            int amtIndex, avgIndex, profitIndex;
            if (!int.TryParse(amtColumn, out amtIndex) || !int.TryParse(avgColumn, out avgIndex) || !int.TryParse(profitColumn, out profitIndex)
                || amtIndex >= dr.ItemArray.Length || avgIndex >= dr.ItemArray.Length || profitIndex >= dr.ItemArray.Length)
            {
                // Any unparsable or out-of-range column index leaves this side's profit cell
                // unchanged.
                return;
            }
            double amt, avg;
            if (!double.TryParse(dr[amtIndex].ToString().Replace(",", string.Empty), out amt)
                || !double.TryParse(dr[avgIndex].ToString().Replace(",", string.Empty), out avg))
            {
                return;
            }
            // Computed in decimal. Example: price 400, average 395, amount 2 gives 10 for the long
            // side and -10 for the short side, which equals (average - price) × amount.
            decimal profit = ((decimal)price - (decimal)avg) * (decimal)amt * direction;
            double singleNum;
            // When singleNum does not parse, or PRICUNIT is neither "0" nor "1", the profit stays
            // unscaled. Example: profit 10 with singleNum 1000 gives 10000 for PRICUNIT "0" and 10
            // for PRICUNIT "1".
            if (double.TryParse(product.singleNum, out singleNum))
            {
                if (product.PRICUNIT == "0")//单位 每克
                {
                    profit = profit * (decimal)singleNum;
                }
                if (product.PRICUNIT == "1")//单位 每kg
                {
                    profit = profit * (decimal)singleNum / 1000;
                }
            }
            // Rounded to Trade_SettleCurrPre decimals and formatted with the same count, then
            // written into the row in place. Example: precision 2 turns 10.456 into "10.46".
            dr[profitIndex] = Math.Round(profit, Trade_SettleCurrPre).ToString("F" + Trade_SettleCurrPre);
        }

        #endregion
    }
}
