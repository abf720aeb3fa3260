/*
 * Enumerates the application's modules, giving each name a fixed, distinct integer from 0 to 10.
 */
namespace CustomerTradingSystem.Common.ViewModels
{
    public enum ModuleName
    {
        LoginModule = 0,
        TransShellModule = 1,
        QuotaShellModule = 2,
        ACCTOT = 3,
        MetalAccrual = 4,
        ACCTMETAL = 5,
        ForeignTwo = 6,
        FOREX = 7,
        ACCTFX = 8,
        REALGOLD = 9,
        FUTURESGOLD =10
    }

 

}
