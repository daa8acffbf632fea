/*
 * Base for typed converters: Value starts at the constructor's default and is replaced when a
 * subclass's DoConvert sets it.
 */
using UnityEngine;
using SdkCore;

namespace GarneNia.Platform.Data 
{
	[System.Serializable]
	public abstract class ValueConverter<T> : IValueConverter
	{
		public ValueConverter(T defaultValue)
		{
			this.Value = defaultValue;
		}
			
        #region inteface and abstraction
        protected abstract bool DoCanConvert (MultiTypeValue value);

        protected abstract bool DoConvert (MultiTypeValue value);
        #endregion

        #region implementation
        public T Value
		{ 
			get; 
            protected set;
		}

        /// <summary>
        /// Rejecting null here means DoCanConvert never receives null.
        /// </summary>
        public bool CanConvert (MultiTypeValue value)
        {
            if (value == null)
            {
                return false;
            }

            if (this.DoCanConvert(value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks CanConvert first, so DoConvert only sees values of an accepted type, and returns
        /// the subclass's result.
        /// </summary>
        public bool Convert (MultiTypeValue value)
        {
            if (value == null)
            {
                return false;
            }

            if (!this.CanConvert (value)) {
                return false;
            }

			return this.DoConvert (value);
		}
		#endregion
	}
}
