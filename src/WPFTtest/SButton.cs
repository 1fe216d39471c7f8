/*
 * A Button that carries a number and a URL name as plain public fields.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTtest
{
    public class SButton : Button
    {
        public SButton()
        {
        }
        public int number;
        public string urlname;
       
    }
}
