/*
 * A one-way binding converter that turns a phone Contact into its decoded JPEG picture for
 * display, or null when there is nothing to show.
 */
using System;
using System.Windows.Data;
using Microsoft.Phone.UserData;
using System.IO;
using Microsoft.Phone.Controls;
using Microsoft.Phone;

namespace ChineseInput
{
    public class ContactPictureConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a Contact, null included, gives null, and the bound image
            // shows nothing.
            Contact contact = value as Contact;
            if (contact == null)
                return null;

            Stream stream = contact.GetPicture();
            if (null != stream)
            {
                // The using block disposes the stream once decoding returns.
                using (stream) return PictureDecoder.DecodeJpeg(stream);
            }
            else
                return null;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Convert is supported.
            throw new NotImplementedException();
        }
    }
}
