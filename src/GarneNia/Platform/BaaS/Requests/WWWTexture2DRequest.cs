using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	/// <summary>
	/// Downloads an image with Unity's WWW and hands it to a callback.
	/// </summary>
	public sealed class WWWTexture2DRequest : AbstractRequest
	{
		private Action<Texture2D> onCompleted;
		private WWW www;

		public WWWTexture2DRequest(string url, Action<Texture2D> onCompleted)
		{
			this.onCompleted = onCompleted;
			// The download begins here in the constructor, not when the request is run.
			this.www = new WWW(url);
		}

		protected override IEnumerator PerformRequest()
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				FinishWithMessage("www request successful: " + www.url);
			}
			else
			{
				FinishWithError(www.error);
			}
		
			if(onCompleted != null)
				onCompleted(www.texture);
		}

		/// <summary>
		/// All work happens in PerformRequest.
		/// </summary>
		protected override void StartRequest()
		{
		}

		public override float Progress
		{
			get { return www.progress; }
		}

		public override void Dispose()
		{
			base.Dispose();
			www.Dispose();
		}
	}
}
