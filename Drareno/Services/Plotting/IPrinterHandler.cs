/*
 * Declares choosing a printer by name or by selection, and printing one numbered page or all
 * pages, each reporting a bool.
 */
namespace Drareno.Services.Plotting {
	public interface IPrinterHandler {
		bool UsePrinter (string printer);
		bool SelectPrinter ();
		bool PrintPage (int pageNr);
		bool PrintAllPages ();
	}
}
