// Stand-in for Acr.UserDialogs (UserDialogs, IUserDialogs, ConfirmConfig, MaskType): the loading
// indicator and the confirm dialog that the view models show. Nothing is drawn here; the dialogs are
// kept as public state on UserDialogs.Instance, which the phone reads (LoadingTitle, OpenDialogs)
// and answers (OpenDialog.Answer), and so completes the awaiting task.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Clear
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }

    /// <summary>
    /// A dialog on screen until it is answered.
    /// </summary>
    public class OpenDialog
    {
        private readonly TaskCompletionSource<bool> _answer =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly UserDialogsImplementation _owner;

        internal OpenDialog(UserDialogsImplementation owner, ConfirmConfig config)
        {
            _owner = owner;
            Title = config.Title;
            Message = config.Message;
            OkText = config.OkText;
            CancelText = config.CancelText;
        }

        public string Title { get; }
        public string Message { get; }
        public string OkText { get; }
        public string CancelText { get; }

        internal Task<bool> Task => _answer.Task;

        /// <summary>
        /// Presses the ok (true) or the cancel (false) button: closes the dialog and completes the
        /// task of ConfirmAsync with that answer.
        /// </summary>
        public void Answer(bool ok)
        {
            _owner.Close(this);
            _answer.TrySetResult(ok);
        }
    }

    public interface IUserDialogs
    {
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null,
            bool show = true, MaskType? maskType = null);
        Task<bool> ConfirmAsync(ConfirmConfig config);

        /// <summary>The loading indicator's title while it is shown ("" when shown without one), else null.</summary>
        string LoadingTitle { get; }

        /// <summary>The dialogs on screen, oldest first.</summary>
        IReadOnlyList<OpenDialog> OpenDialogs { get; }
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogsImplementation();

        /// <summary>What gives the activity on top, handed over by the Android head.</summary>
        public static Func<object> TopActivity { get; private set; }

        public static void Init(Func<object> topActivity)
        {
            TopActivity = topActivity;
        }
    }

    internal class UserDialogsImplementation : IUserDialogs
    {
        private readonly object _lock = new object();
        private readonly List<OpenDialog> _dialogs = new List<OpenDialog>();
        private string _loadingTitle;

        public string LoadingTitle
        {
            get { lock (_lock) return _loadingTitle; }
        }

        public IReadOnlyList<OpenDialog> OpenDialogs
        {
            get { lock (_lock) return _dialogs.ToArray(); }
        }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            lock (_lock) _loadingTitle = title ?? string.Empty;
        }

        public void HideLoading()
        {
            lock (_lock) _loadingTitle = null;
        }

        // The callers give no cancel action, so the indicator has no cancel button.
        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null,
            bool show = true, MaskType? maskType = null)
        {
            if (show)
            {
                ShowLoading(title, maskType);
            }
            return new LoadingHandle(this);
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config)
        {
            var dialog = new OpenDialog(this, config);
            lock (_lock) _dialogs.Add(dialog);
            return dialog.Task;
        }

        internal void Close(OpenDialog dialog)
        {
            lock (_lock) _dialogs.Remove(dialog);
        }

        private class LoadingHandle : IDisposable
        {
            private readonly UserDialogsImplementation _owner;

            public LoadingHandle(UserDialogsImplementation owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                _owner.HideLoading();
            }
        }
    }
}
