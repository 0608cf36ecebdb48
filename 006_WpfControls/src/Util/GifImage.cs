using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Util
{
    /// <summary>
    /// An Image that plays an animated GIF: setting UriSource (a pack path such as
    /// "/Assembly;component/Images/wait.gif", or an absolute URI) loads its frames and loops
    /// them, each for the delay the GIF gives it.
    /// </summary>
    public class GifImage : Image
    {
        private string uriSource;

        public string UriSource
        {
            get { return uriSource; }
            set
            {
                uriSource = value;
                Uri uri = new Uri(value, UriKind.RelativeOrAbsolute);
                if (!uri.IsAbsoluteUri)
                {
                    uri = new Uri(new Uri("pack://application:,,,/"), value.TrimStart('/'));
                }
                GifBitmapDecoder decoder = new GifBitmapDecoder(uri, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                ObjectAnimationUsingKeyFrames frames = new ObjectAnimationUsingKeyFrames();
                TimeSpan at = TimeSpan.Zero;
                foreach (BitmapFrame frame in decoder.Frames)
                {
                    frames.KeyFrames.Add(new DiscreteObjectKeyFrame(frame, KeyTime.FromTimeSpan(at)));
                    at += FrameDelay(frame);
                }
                frames.Duration = at;
                frames.RepeatBehavior = RepeatBehavior.Forever;
                Source = decoder.Frames[0];
                BeginAnimation(SourceProperty, decoder.Frames.Count > 1 ? frames : null);
            }
        }

        /// <summary>
        /// The frame's delay from its graphic control extension (in 1/100 s), 100 ms if none.
        /// </summary>
        private static TimeSpan FrameDelay(BitmapFrame frame)
        {
            BitmapMetadata meta = frame.Metadata as BitmapMetadata;
            object delay = null;
            try
            {
                delay = null == meta ? null : meta.GetQuery("/grctlext/Delay");
            }
            catch (NotSupportedException)
            {
            }
            int hundredths = null == delay ? 0 : Convert.ToInt32(delay);
            return TimeSpan.FromMilliseconds(hundredths > 0 ? hundredths * 10 : 100);
        }
    }
}
