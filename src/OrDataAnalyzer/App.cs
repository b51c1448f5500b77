/*
 * Declares the WPF application type with no members of its own, so all its behaviour comes from
 * Application.
 */
using System.Windows;

namespace OrDataAnalyzer
{
    public class App:Application
    {}
}
