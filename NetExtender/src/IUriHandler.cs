/*
 * Contract for handling a URI and showing or hiding the main window, each returning a bool.
 */
namespace NetExtender
{
	public interface IUriHandler
	{
		bool HandleUri(string uri);

		bool ShowMainWindow();

		bool HideMainWindow();
	}
}
