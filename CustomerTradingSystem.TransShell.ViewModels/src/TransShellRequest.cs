/*
 * Declares an empty request class with no fields, properties or methods.
 */
namespace CustomerTradingSystem.TransShell.ViewModels
{
	public class TransShellRequest
	{
	}
}
