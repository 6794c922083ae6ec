/*
 * Supplies the dashboard slider's item template, in which each slider entry is shown as a cached
 * image whose source is the entry itself.
 */
using FFImageLoading.Forms;
using Newtonsoft.Json;
using PellaVik.Models;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace PellaVik.Views
{
    public partial class DashboardPage : ContentPage
    {
        /// <summary>
        /// Static, so one list is shared by every DashboardPage instance.
        /// </summary>
        public static List<string> sliders = new List<string>();

        private DataTemplate CreateSliderItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var sliderImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit,
                    DownsampleToViewSize = true
                };
                // The path "." binds the whole item, so each string in the list becomes the image
                // source.
                sliderImage.SetBinding(CachedImage.SourceProperty, ".");
                return sliderImage;
            });
        }
    }
}
