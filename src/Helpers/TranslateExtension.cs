/*
 * A XAML markup extension that looks up its Text key in the embedded AppResources table for the
 * culture the Multilingual plugin reports, and returns that translation or, when none is found,
 * the key itself.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Yatzy.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "Yatzy.Resources.AppResources";

        public string Text { get; set; }

        /// <summary>
        /// Lazy, so the ResourceManager is built once, on the first lookup, and every instance
        /// shares it.
        /// </summary>
        static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(() => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            // The culture comes from the Multilingual plugin, not from the thread's UI culture.
            var ci = CrossMultilingual.Current.CurrentCultureInfo;
            var translation = resmgr.Value.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
            }
            return translation;
        }
    }
}
