// Stand-in for ZXing.Net.Mobile.Forms: no camera here; the device hands a scanned code to RaiseScanResult.
using ZXing;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public event System.Action<Result> OnScanResult;

        public bool IsScanning { get; set; }

        // The device calls this with what it scanned; only a scanning page reports it.
        public void RaiseScanResult(Result result)
        {
            if (IsScanning)
                OnScanResult?.Invoke(result);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsScanning = false;
        }
    }

    public class ZXingScannerView : View
    {
        public event System.Action<Result> OnScanResult;

        public bool IsScanning { get; set; }

        // The device calls this with what it scanned; only a scanning view reports it.
        public void RaiseScanResult(Result result)
        {
            if (IsScanning)
                OnScanResult?.Invoke(result);
        }
    }
}
