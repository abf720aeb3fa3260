/*
 * Codes history period types so that longer periods get larger values, from 1MIN at 1 up to YEAR
 * at 11.
 */
namespace CustomerTradingSystem.Common.ViewModels
{
    public enum UI_History_Type 
    {
        /// <summary>
        /// -1 lies outside the 0–11 range of valid codes.
        /// </summary>
        HISTYPE_INVALID = -1,

        HISTYPE_REAL = 0,

        HISTYPE_1MIN = 1,
        
        HISTYPE_5MIN = 2,
        
        HISTYPE_15MIN = 3,
        
        HISTYPE_30MIN = 4,
        
        HISTYPE_60MIN = 5,

        HISTYPE_120MIN = 6,

        HISTYPE_DAY = 7,
        
        HISTYPE_WEEK = 8,
        
        HISTYPE_MONTH = 9,

        HISTYPE_SEASON = 10,

        HISTYPE_YEAR = 11 
    }
}
