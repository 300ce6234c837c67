// Stand-in for FFImageLoading.Forms: CachedImage is a plain Xamarin.Forms Image that keeps its loading settings.
using System;
using System.Collections.Generic;
using FFImageLoading.Cache;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty ErrorPlaceholderProperty = BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage));

        /// <summary>
        /// Unlike FFImageLoading, where these settings are bindable properties that drive loading,
        /// here they are plain properties.
        /// </summary>
        public ImageSource LoadingPlaceholder { get; set; }
        public ImageSource ErrorPlaceholder { get => (ImageSource)GetValue(ErrorPlaceholderProperty); set => SetValue(ErrorPlaceholderProperty, value); }
        public bool DownsampleToViewSize { get; set; }
        public TimeSpan CacheDuration { get; set; }
        public CacheType CacheType { get; set; }
        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { All }
}
