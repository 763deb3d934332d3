/*
 * Decides from the command-line argument whether the installer UI is shown, ensures a WPF
 * Application exists, picks a language and culture from the current culture, and themes the shared
 * resources by hardware vendor. SetInitialInformation drives it all: SetLanguage and then
 * CheckProductPlatform fill the static ApplicationInfo, whose Platform value picks the brushes and
 * icon written into Application.Current.Resources. CheckProductPlatform depends on
 * DependencyConfig.UnityContainer having an IInstallationWrapper registered, and the resource
 * writes depend on Application.Current, so the call order inside SetInitialInformation matters.
 */
namespace Torritix.Services.DordeTor.RenvoVex.ViewModel
{
    using Torritix.Services.DordeTor.RenvoVex.Catalog;
    using Torritix.Services.DordeTor.RenvoVex.DependencyConfiguration;
    using Torritix.Services.DordeTor.RenvoVex.Utility;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Provides ViewModel action for application and product.
    /// </summary>
    public class AppViewModel : IAppViewModel
    {
        private static readonly Torritix.Services.DordeTor.Logger.ILogger Logger = Torritix.Services.DordeTor.Logger.LogManager.GetLogger(typeof(AppViewModel), "");

        private string Platform = "Torritix Inc.";

        /// <summary>
        /// Sets the inital information.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public void SetInitialInformation(string[] args)
        {
            // Only the first argument is used; the match is case-insensitive because it is
            // lowercased before being compared to the enum names. The showui, noargument and
            // esupport values show the UI, any other value hides it, and an empty array acts like
            // noargument.
            if (args.Length > 0)
            {
                ApplicationInfo.ProcessArgument = args[0];
                if (ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.showui.ToString()
                    || ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.noargument.ToString()
                    || ApplicationInfo.ProcessArgument.ToLowerInvariant() == ApplicationConstant.ProcessArgument.esupport.ToString())
                {
                    ApplicationInfo.IsUIVisible = true;
                }
                else
                {
                    ApplicationInfo.IsUIVisible = false;
                }
            }
            else
            {
                ApplicationInfo.ProcessArgument = ApplicationConstant.ProcessArgument.noargument.ToString();
                ApplicationInfo.IsUIVisible = true;
            }

            Logger.Info("Process Argument being Passed : " + ApplicationInfo.ProcessArgument);
            Logger.Info("Is Installer UI visible : " + ApplicationInfo.IsUIVisible.ToString());

            // Constructing an Application sets Application.Current, which the resource writes
            // below need. OnExplicitShutdown keeps the application alive when its windows close.
            if (Application.Current == null)
            {
                new Application() { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }

            string executionDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            this.SetLanguage();

            // CheckProductPlatform already stores the manufacturer in this.Platform and returns
            // the same value.
            this.Platform = this.CheckProductPlatform();

            // Default icon, relative to the assembly's folder; replaced below only when the first
            // vendor string matches.
            Uri SIIconSource = new Uri(Path.Combine(executionDirectory, ConfigurationManager.AppSettings["TorritixIcon"]), UriKind.RelativeOrAbsolute);
            // An empty manufacturer leaves ApplicationInfo.Platform and the brushes untouched but
            // still loads the default icon.
            if (!string.IsNullOrEmpty(this.Platform))
            {
                if (this.Platform.ToLower().Contains("alienware"))
                {
                    ApplicationInfo.Platform = "aa";
                    var converter = new BrushConverter();
                    var blueshadecolorBrush = (SolidColorBrush)converter.ConvertFrom("#282829");
                    var darkblueshadecolorBrush = (SolidColorBrush)converter.ConvertFrom("#000000");
                    var lightblueshadecolorBrush = (SolidColorBrush)converter.ConvertFrom("#C0C2C4");
                    Application.Current.Resources["BlueColorBrush"] = blueshadecolorBrush;
                    Application.Current.Resources["MainBackgroundBrush"] = blueshadecolorBrush;
                    Application.Current.Resources["DarkBlueColorBrush"] = darkblueshadecolorBrush;
                    Application.Current.Resources["LightBlueColorBrush"] = lightblueshadecolorBrush;
                    SIIconSource = new Uri(Path.Combine(executionDirectory, ConfigurationManager.AppSettings["AlienWareIcon"]), UriKind.RelativeOrAbsolute);
                }
                else
                {
                    ApplicationInfo.Platform = "dsc";
                }
            }

            // The icon is loaded here, so the file named by the chosen setting must exist or
            // BitmapFrame.Create throws.
            Application.Current.Resources["IconSource"] = BitmapFrame.Create(SIIconSource);
        }

        /// <summary>
        /// Sets the default language.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                var culture = CultureInfo.CurrentCulture.Name;

                // Example: for "fr-CA" the language part "fr" must be in SupportedLanguages, and
                // the pair "fr"/"CA" must be in DefaultCultureLookup, compared before uppercasing;
                // otherwise the result is en-US. A culture name with no '-' that passes the first
                // check throws on index 1 and is caught below, also giving en-US.
                if (ApplicationConstant.SupportedLanguages.Any(x => x.Equals(culture.Split('-')[0])))
                {
                    if (!ApplicationConstant.DefaultCultureLookup.Where(x => x.Language.Equals(culture.Split('-')[0])
                        && x.Culture.Equals(culture.Split('-')[1])).Any())
                    {
                        ApplicationInfo.Language = "en";
                        ApplicationInfo.Culture = "US";
                    }
                    else
                    {
                        ApplicationInfo.Language = culture.Split('-')[0];
                        ApplicationInfo.Culture = culture.Split('-')[1].ToUpper();
                    }
                }
                else
                {
                    ApplicationInfo.Language = "en";
                    ApplicationInfo.Culture = "US";
                }
            }
            catch (Exception ex)
            {
                ApplicationInfo.Language = "en";
                ApplicationInfo.Culture = "US";
                Logger.Error("Setting default Language, as Culture Not Found Exception has been thrown :", ex);
            }

            Logger.Info("Current Culture being Set: " + ApplicationInfo.Language + "-" + ApplicationInfo.Culture);
        }

        /// <summary>
        /// Verifies the platform.
        /// </summary>
        private string CheckProductPlatform()
        {
            List<string> systemProperty = new List<string>() { "OEMStringArray", "Manufacturer" };
            // The wrapper returns a dictionary keyed by the requested property names;
            // OEMStringArray is cast to a string array and may be null.
            Dictionary<string, object> systemDetails = DependencyConfig.UnityContainer.Resolve<IInstallationWrapper>().GetSystemComponents(systemProperty);
            string[] platformArray = (string[])systemDetails["OEMStringArray"];
            this.Platform = systemDetails["Manufacturer"].ToString();
            // A matching manufacturer sets IsProperPlatform and skips the OEM strings; otherwise
            // the OEM strings can still set it. Nothing here resets it to false.
            if (!string.IsNullOrEmpty(this.Platform)
                && (this.Platform.ToLower().Contains("alienware") ||
                    this.Platform.ToLower().Contains("torritix")))
            {
                ApplicationInfo.IsProperPlatform = true;
                Logger.Info("Manufacturer Value : " + this.Platform);
            }
            else if (platformArray != null && platformArray.Any())
            {
                if (platformArray.Any(x => x.ToLower().Contains("torritix"))
                    || platformArray.Any(x => x.ToLower().Contains("alienware")))
                {
                    ApplicationInfo.IsProperPlatform = true;
                }

                // Logs the first OEM string whether or not any entry matched.
                Logger.Info("OEMStringArray Value : " + platformArray[0]);
            }

            return this.Platform;
        }
    }
}
