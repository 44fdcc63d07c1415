// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerView: the camera view that decodes barcodes.
// There is no camera here: whoever plays the camera calls RaiseScanResult with a decoded
// ZXing.Result (the served ZXing.Net type), which is what the view does on each decode. HasTorch
// tells whether the camera has a torch; it is set by whoever plays the camera.
using System.Windows.Input;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty ScanResultCommandProperty = BindableProperty.Create(
            nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView), null);

        public static readonly BindableProperty ResultProperty = BindableProperty.Create(
            nameof(Result), typeof(Result), typeof(ZXingScannerView), null, BindingMode.TwoWay);

        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(
            nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsTorchOnProperty = BindableProperty.Create(
            nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty HasTorchProperty = BindableProperty.Create(
            nameof(HasTorch), typeof(bool), typeof(ZXingScannerView), false);

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        public Result Result
        {
            get => (Result)GetValue(ResultProperty);
            set => SetValue(ResultProperty, value);
        }

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsTorchOn
        {
            get => (bool)GetValue(IsTorchOnProperty);
            set => SetValue(IsTorchOnProperty, value);
        }

        public bool HasTorch
        {
            get => (bool)GetValue(HasTorchProperty);
            set => SetValue(HasTorchProperty, value);
        }

        /// <summary>
        /// A decoded barcode: while scanning, sets Result and runs ScanResultCommand with the result. Returns false (and does nothing) when not scanning.
        /// </summary>
        public bool RaiseScanResult(Result result)
        {
            if (!IsScanning)
            {
                return false;
            }
            Result = result;
            var command = ScanResultCommand;
            if (command != null && command.CanExecute(result))
            {
                command.Execute(result);
            }
            return true;
        }
    }
}
