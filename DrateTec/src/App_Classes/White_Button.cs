/*
 * A Xamarin.Forms Button whose background follows the bindable CustomBackgroundColor, white by
 * default.
 */
using Xamarin.Forms;

namespace DrateTec.App_Classes
{
    /// <summary>
    /// A Button that is white unless CustomBackgroundColor gives its background.
    /// </summary>
    public class White_Button : Button
    {
        /// <summary>
        /// Only changes reach BackgroundColor, so a later direct BackgroundColor set holds until
        /// this value changes.
        /// </summary>
        public static readonly BindableProperty CustomBackgroundColorProperty = BindableProperty.Create(nameof(CustomBackgroundColor), typeof(Color), typeof(White_Button), Color.White,
            propertyChanged: (bindable, oldValue, newValue) => ((White_Button)bindable).BackgroundColor = (Color)newValue);

        public Color CustomBackgroundColor
        {
            get { return (Color)GetValue(CustomBackgroundColorProperty); }
            set { SetValue(CustomBackgroundColorProperty, value); }
        }

        public White_Button()
        {
            // Property-changed callbacks don't run for a default value, so the constructor copies
            // the starting white itself.
            BackgroundColor = CustomBackgroundColor;
        }
    }
}
