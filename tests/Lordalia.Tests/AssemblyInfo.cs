// Xamarin.Forms keeps static state (Application.Current, DependencyService, MessagingCenter): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
