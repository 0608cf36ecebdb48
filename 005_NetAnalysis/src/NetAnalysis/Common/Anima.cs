/*
 * Slides a WPF element along one axis by giving it a new TranslateTransform and driving that
 * transform's X or Y with a DoubleAnimation clock, which can repeat forever.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace NetAnalysis.Common
{
    class Anima
    {
        /// <summary>
        /// 平移动画
        /// </summary>
        /// <param name="XY">值只有两个 x或y</param>
        /// <param name="from">双精度浮点型 from值</param>
        /// <param name="to">双精度浮点型 to值</param>
        /// <param name="Seconds">动画执行时间(单位：秒)</param>
        public static void transLation(FrameworkElement element, string xy, double from, double to, double Seconds,bool isReplay)
        {
            TranslateTransform translateTransform = new TranslateTransform();
            if (element == null) return;
            // This replaces whatever RenderTransform the element already had, so any earlier
            // rotation or scale is lost; for example, from 0 to 100 over 2 seconds moves it 100
            // units right or down.
            element.RenderTransform = translateTransform;
            DoubleAnimation doubleAnimation = new DoubleAnimation()
            {
                From = from,
                To = to,
                Duration = TimeSpan.FromSeconds(Seconds)
            };
            if (isReplay)
            {
                doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
            }
            AnimationClock animationClock = doubleAnimation.CreateClock();
            // Case and surrounding spaces are ignored, so " X " selects X; any other text falls
            // through to Y.
            if (xy.Trim().ToLower() == "x")
            {
                translateTransform.ApplyAnimationClock(TranslateTransform.XProperty, animationClock);
            }
            else
            {
                translateTransform.ApplyAnimationClock(TranslateTransform.YProperty, animationClock);
            }
        }
    }
}
