// Stand-in for Acr.UserDialogs (UserDialogs, IUserDialogs, ConfirmConfig, MaskType): the loading
// indicator and the confirm dialog that the view models show. Nothing is drawn here; the dialogs are
// kept as public state on UserDialogs.Instance, which the phone reads (LoadingTitle, OpenDialogs)
// and answers (OpenDialog.Answer), and so completes the awaiting task. All of it runs on the app's
// main thread, as the phone does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>The callers pass no mask type (null), so it has no values here.</summary>
    public enum MaskType
    {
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
        void ShowLoading(string title);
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

        /// <summary>The Android head hands over what gives the activity on top; nothing is drawn here, so it is not kept.</summary>
        public static void Init(Func<object> topActivity)
        {
        }
    }

    internal class UserDialogsImplementation : IUserDialogs
    {
        private readonly List<OpenDialog> _dialogs = new List<OpenDialog>();

        public string LoadingTitle { get; private set; }

        public IReadOnlyList<OpenDialog> OpenDialogs => _dialogs.ToArray();

        public void ShowLoading(string title)
        {
            LoadingTitle = title ?? string.Empty;
        }

        public void HideLoading()
        {
            LoadingTitle = null;
        }

        // The callers give no cancel action, so the indicator has no cancel button.
        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null,
            bool show = true, MaskType? maskType = null)
        {
            if (show)
            {
                ShowLoading(title);
            }
            return new LoadingHandle(this);
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config)
        {
            var dialog = new OpenDialog(this, config);
            _dialogs.Add(dialog);
            return dialog.Task;
        }

        internal void Close(OpenDialog dialog)
        {
            _dialogs.Remove(dialog);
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
