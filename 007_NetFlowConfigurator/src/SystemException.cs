#region System Using Directives

using System;
using System.Runtime.Serialization;

#endregion

#region Local Using Directives

using NetFlowConfigurator.Properties;

#endregion

namespace NetFlowConfigurator
{
	/// <summary>
	/// Base system exception.
	/// </summary>
	[Serializable]
	public class SystemException : Exception
	{
		#region Properties
	
		/// <summary>
		/// Gets or sets the exception code.
		/// </summary>
		public int ErrorCode
		{
			get { return(errorCode); }
			set { errorCode = value; }
		}

		#endregion

		#region Members

		/// <summary>
		/// Used by the constructors that take no code. The parameterless constructor sets 0
		/// instead.
		/// </summary>
		private int errorCode = 100;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of SystemException.
		/// </summary>
		public SystemException() : base(Resources.ERR_SYS)
		{
			// The parameterless constructor uses 0, not the field default of 100.
			this.errorCode = 0;
		}

		/// <summary>
		/// Initializes a new instance of SystemException with the given error message.
		/// </summary>
		public SystemException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of SystemException with the given error code and exception message.
		/// </summary>
		public SystemException(int errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}

		/// <summary>
		/// Initializes a new instance of SystemException with the given message and inner exception.
		/// </summary>
		public SystemException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of SystemException with the given error code, exception message and inner exception.
		/// </summary>
		public SystemException(int errorCode, string message, Exception innerException) : base(message, innerException)
		{
			this.errorCode = errorCode;
		}

		/// <summary>
		/// Reads the "errorCode" entry written by GetObjectData. The key string must match in both
		/// places or deserialization fails.
		/// </summary>
		protected SystemException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.errorCode = info.GetInt32("errorCode");
		}

		#endregion

		#region Methods
		/// <summary>
		/// Returns the object data to be used when serializing and deserializing this object.
		/// </summary>
		/// <param name="info">Serialization info object for getting and setting values.</param>
		/// <param name="context">Streaming context for determining serialization target.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Without this, the code would not survive serialization and would come back as 100.
			info.AddValue("errorCode", this.errorCode);
		}

		#endregion
	}
}
