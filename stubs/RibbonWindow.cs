// Stand-in for Fluent.Ribbon (an outside library that no package registry serves): its
// RibbonWindow is a plain Window here, under the XAML namespace of the real library.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]

namespace Fluent
{
    public class RibbonWindow : Window
    {
    }
}
