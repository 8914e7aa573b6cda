/*
 * Gives the loader an iOS Facebook component, adding one if none exists.
 */
namespace Facebook
{
	using UnityEngine;
	public class IOSFacebookLoader : FB.CompiledFacebookLoader {
		protected override IFacebook fb {
			get {
				return FBComponentFactory.GetComponent<IOSFacebook> (IfNotExist.AddNew);
			}
		}
	}
}
