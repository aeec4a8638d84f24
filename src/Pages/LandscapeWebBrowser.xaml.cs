using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using System.Reflection;
using Plugin.VersionTracking;
using Xamarin.Forms.Internals;

namespace Yatzy.Pages
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LandscapeWebBrowser : ContentPage
	{
		[System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.Image WebBrowserBackButton;

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.WebView Browser;

		public LandscapeWebBrowser (string url)
		{
			InitializeComponent ();
			Browser.Source = url;
			if (Device.RuntimePlatform == "UWP")
				WebBrowserBackButton.IsVisible = true;
			else
				WebBrowserBackButton.IsVisible = false;
		}

		public async void BackButtonClicked (System.Object sender, System.EventArgs e)
		{
			await Navigation.PopModalAsync ();
		}

		[System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private void InitializeComponent ()
		{
			if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor (new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery { AssemblyName = typeof(global::Yatzy.Pages.LandscapeWebBrowser).GetTypeInfo ().Assembly.GetName (), ResourcePath = "Pages/LandscapeWebBrowser.xaml", Instance = this })) {
				__InitComponentRuntime ();
				return;
			}
			if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider (this.GetType ()) != null) {
				__InitComponentRuntime ();
				return;
			}
			global::Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer;
			global::Xamarin.Forms.Image _WebBrowserBackButton;
			global::Xamarin.Forms.WebView _Browser;
			global::Xamarin.Forms.StackLayout _left3Options = new global::Xamarin.Forms.StackLayout ();
			global::Yatzy.Pages.LandscapeWebBrowser _LandscapeWebBrowser = this;
			global::Xamarin.Forms.Internals.INameScope __nameScope = new global::Xamarin.Forms.Internals.NameScope ();
			global::Xamarin.Forms.Internals.NameScope.SetNameScope (this, __nameScope);
			__nameScope.RegisterName ("WebBrowserBackButton", _WebBrowserBackButton = new global::Xamarin.Forms.Image ());
			if (_WebBrowserBackButton.StyleId == null)
				_WebBrowserBackButton.StyleId = "WebBrowserBackButton";
			__nameScope.RegisterName ("Browser", _Browser = new global::Xamarin.Forms.WebView ());
			if (_Browser.StyleId == null)
				_Browser.StyleId = "Browser";
			WebBrowserBackButton = _WebBrowserBackButton;
			Browser = _Browser;
			_LandscapeWebBrowser.SetValue (global::Xamarin.Forms.Page.TitleProperty, " Yatzy Multi-Game Edition");
			_WebBrowserBackButton.SetValue (global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness (0.0, 0.0, 10.0, 0.0));
			_WebBrowserBackButton.SetValue (global::Xamarin.Forms.VisualElement.HeightRequestProperty, 80.0);
			_WebBrowserBackButton.SetValue (global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
			_WebBrowserBackButton.SetValue (global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter ().ConvertFromInvariantString ("backarrow.png"));
			_WebBrowserBackButton.SetValue (global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
			_WebBrowserBackButton.SetValue (global::Xamarin.Forms.VisualElement.WidthRequestProperty, 110.0);
			tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer ();
			tapGestureRecognizer.Tapped += this.BackButtonClicked;
			_WebBrowserBackButton.GestureRecognizers.Add (tapGestureRecognizer);
			_left3Options.Children.Add (_WebBrowserBackButton);
			_Browser.SetValue (global::Xamarin.Forms.VisualElement.HeightRequestProperty, 1000.0);
			_Browser.SetValue (global::Xamarin.Forms.VisualElement.WidthRequestProperty, 1000.0);
			_left3Options.Children.Add (_Browser);
			_LandscapeWebBrowser.SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, _left3Options);
		}

		void __InitComponentRuntime ()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::Yatzy.Pages.LandscapeWebBrowser));
			WebBrowserBackButton = this.FindByName<global::Xamarin.Forms.Image> ("WebBrowserBackButton");
			Browser = this.FindByName<global::Xamarin.Forms.WebView> ("Browser");
		}
	}
}
