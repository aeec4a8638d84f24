// Stand-in for Syncfusion.Licensing and Syncfusion.XForms.ComboBox (paid packages the registry
// does not serve). The licence provider only keeps the key and unlocks nothing; SfComboBox is a
// plain Xamarin.Forms view holding a list of items and the selected index.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.Licensing
{
	public static class SyncfusionLicenseProvider
	{
		public static string Key { get; private set; }

		/// <summary>
		/// In this stub the key is only stored and nothing checks it, so any string, null included,
		/// is accepted. The real provider validates the registered key at runtime. The Key property
		/// is this stub's own addition.
		/// </summary>
		public static void RegisterLicense(string key)
		{
			Key = key;
		}
	}
}

namespace Syncfusion.XForms.ComboBox
{
	public class SelectionChangedEventArgs : EventArgs
	{
		public object Value { get; set; }
	}

	public class SfComboBox : View
	{
		public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfComboBox), -1, BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged);
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfComboBox), string.Empty);
		public static readonly BindableProperty ComboBoxSourceProperty = BindableProperty.Create(nameof(ComboBoxSource), typeof(IEnumerable), typeof(SfComboBox), null);
		public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfComboBox), Color.Default);
		public static readonly BindableProperty IsEditableModeProperty = BindableProperty.Create(nameof(IsEditableMode), typeof(bool), typeof(SfComboBox), false);
		public static readonly BindableProperty DropDownBackgroundColorProperty = BindableProperty.Create(nameof(DropDownBackgroundColor), typeof(Color), typeof(SfComboBox), Color.Default);
		public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(SfComboBox), 14.0);
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfComboBox), Color.Default);
		public static readonly BindableProperty DropDownTextColorProperty = BindableProperty.Create(nameof(DropDownTextColor), typeof(Color), typeof(SfComboBox), Color.Default);

		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

		public int SelectedIndex
		{
			get { return (int)GetValue(SelectedIndexProperty); }
			set { SetValue(SelectedIndexProperty, value); }
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public IEnumerable ComboBoxSource
		{
			get { return (IEnumerable)GetValue(ComboBoxSourceProperty); }
			set { SetValue(ComboBoxSourceProperty, value); }
		}

		public Color BorderColor
		{
			get { return (Color)GetValue(BorderColorProperty); }
			set { SetValue(BorderColorProperty, value); }
		}

		public bool IsEditableMode
		{
			get { return (bool)GetValue(IsEditableModeProperty); }
			set { SetValue(IsEditableModeProperty, value); }
		}

		public Color DropDownBackgroundColor
		{
			get { return (Color)GetValue(DropDownBackgroundColorProperty); }
			set { SetValue(DropDownBackgroundColorProperty, value); }
		}

		public double TextSize
		{
			get { return (double)GetValue(TextSizeProperty); }
			set { SetValue(TextSizeProperty, value); }
		}

		public Color TextColor
		{
			get { return (Color)GetValue(TextColorProperty); }
			set { SetValue(TextColorProperty, value); }
		}

		public Color DropDownTextColor
		{
			get { return (Color)GetValue(DropDownTextColorProperty); }
			set { SetValue(DropDownTextColorProperty, value); }
		}

		/// <summary>
		/// Choosing a row shows its text and raises SelectionChanged with the chosen item.
		/// </summary>
		static void OnSelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var combo = (SfComboBox)bindable;
			object item = null;
			var index = (int)newValue;
			if (combo.ComboBoxSource != null && index >= 0)
			{
				var i = 0;
				foreach (var row in combo.ComboBoxSource)
				{
					if (i++ == index)
					{
						item = row;
						break;
					}
				}
			}
			combo.Text = item?.ToString() ?? string.Empty;
			combo.SelectionChanged?.Invoke(combo, new SelectionChangedEventArgs { Value = item });
		}
	}
}
