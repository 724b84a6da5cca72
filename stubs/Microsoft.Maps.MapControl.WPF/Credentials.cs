// Stand-in for Microsoft.Maps.MapControl.WPF (Bing Maps WPF control): the map key holders.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Microsoft.Maps.MapControl.WPF.Core
{
    /// <summary>Hands the map's key to whoever asks for it.</summary>
    [TypeConverter(typeof(ApplicationIdCredentialsProviderConverter))]
    public abstract class CredentialsProvider
    {
        public abstract void GetCredentials(Action<Credentials> callback);
    }
}

namespace Microsoft.Maps.MapControl.WPF
{
    public class Credentials
    {
        public string ApplicationId { get; set; }
    }

    public class ApplicationIdCredentialsProvider : Core.CredentialsProvider
    {
        public ApplicationIdCredentialsProvider(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string ApplicationId { get; set; }

        public override void GetCredentials(Action<Credentials> callback)
        {
            callback(new Credentials { ApplicationId = ApplicationId });
        }
    }

    /// <summary>Lets XAML give a key as text (CredentialsProvider="...").</summary>
    public class ApplicationIdCredentialsProviderConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            return s != null ? new ApplicationIdCredentialsProvider(s) : base.ConvertFrom(context, culture, value);
        }
    }
}
