/*
 * Holds a device type string and an optional vendor icon, and owns the icon: disposing the
 * instance disposes the image. The parameterless constructor gives an empty type and no icon,
 * which is the default that NetworkDevice creates.
 */
using System.Drawing;

using ValteMex.Common;
public class VendorInfo : DisposableBase
	{
        #region Instance Variables

        private string mMachineType;
        private Image mVendorIcon;

        #endregion

        #region Constructors

        public VendorInfo()
            : this(string.Empty, null)
        {
            ;
        }

        public VendorInfo(string deviceType, Image image)
		{
            mMachineType = deviceType;
            mVendorIcon = image;
		}

        #endregion

        #region Instance Properties

        public string DeviceType 
        { 
            get
            {
                return mMachineType;
            }
            set
            {
                // Null values are ignored, so DeviceType can be null only when the constructor is
                // given null.
                if (value != null)
                {
                    mMachineType = value;
                }
            }
        }

        public Image VendorIcon 
        { 
            get
            {
                return mVendorIcon;
            }
            set
            {
                mVendorIcon = value;
            }
        }

        #endregion

        /// <summary>
        /// The icon is disposed together with this instance, so an image passed in must not be used
        /// elsewhere after that.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && mVendorIcon != null)
            { 
                mVendorIcon.Dispose();
                mVendorIcon = null;
            }
            base.Dispose(disposing);
        }
	}
