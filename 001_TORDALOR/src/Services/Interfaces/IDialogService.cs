/*
 * One-button alerts: titled, error with optional subtitle, or untitled warning with optional
 * button text.
 */
using System.Threading.Tasks;

namespace TORDALOR.Services.Interfaces
{
    public interface IDialogService
    {
        Task ShowDialogAsync(string message, string title);

        Task ShowErrorDialogAsync(string message, string subtitle = null);

        Task ShowWarningDialogAsync(string message, string okText = null);
    }
}
