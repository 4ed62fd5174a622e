// Stand-in for Wpf.BusyIndicatorEasy (an outside library that no package registry serves): while
// IsBusy, its content is disabled and BusyContent is shown over a progress bar.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Wpf.BusyIndicatorEasy
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(BusyIndicator));
        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register(nameof(IsIndeterminate), typeof(bool), typeof(BusyIndicator), new PropertyMetadata(true));
        public static readonly DependencyProperty CurrentProgressValueProperty = DependencyProperty.Register(nameof(CurrentProgressValue), typeof(double), typeof(BusyIndicator));
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(BusyIndicator));
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(BusyIndicator), new PropertyMetadata(100d));
        public static readonly DependencyProperty BusyContentProperty = DependencyProperty.Register(nameof(BusyContent), typeof(object), typeof(BusyIndicator), new PropertyMetadata("Arbeite.."));

        // Parsed after the properties above are registered, since its trigger names IsBusy.
        private static readonly ControlTemplate BusyTemplate = (ControlTemplate)XamlReader.Parse(@"
<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'
                 xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'
                 xmlns:busy='clr-namespace:Wpf.BusyIndicatorEasy;assembly=Stubs'
                 TargetType='busy:BusyIndicator'>
  <Grid>
    <ContentPresenter x:Name='Body' />
    <Border x:Name='Overlay' Visibility='Collapsed' Background='#80FFFFFF'>
      <StackPanel VerticalAlignment='Center' HorizontalAlignment='Center'>
        <ContentPresenter Content='{TemplateBinding BusyContent}' HorizontalAlignment='Center' Margin='0,0,0,5' />
        <ProgressBar Width='250' Height='18' IsIndeterminate='{TemplateBinding IsIndeterminate}' Minimum='{TemplateBinding MinValue}'
                     Maximum='{TemplateBinding MaxValue}' Value='{TemplateBinding CurrentProgressValue}' />
      </StackPanel>
    </Border>
  </Grid>
  <ControlTemplate.Triggers>
    <Trigger Property='IsBusy' Value='True'>
      <Setter TargetName='Body' Property='IsEnabled' Value='False' />
      <Setter TargetName='Overlay' Property='Visibility' Value='Visible' />
    </Trigger>
  </ControlTemplate.Triggers>
</ControlTemplate>");

        public BusyIndicator()
        {
            Template = BusyTemplate;
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public bool IsIndeterminate { get => (bool)GetValue(IsIndeterminateProperty); set => SetValue(IsIndeterminateProperty, value); }
        public double CurrentProgressValue { get => (double)GetValue(CurrentProgressValueProperty); set => SetValue(CurrentProgressValueProperty, value); }
        public double MinValue { get => (double)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public object BusyContent { get => GetValue(BusyContentProperty); set => SetValue(BusyContentProperty, value); }
    }
}
