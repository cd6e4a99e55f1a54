// Stand-in for NCMB's NCMBSettings: the scene component NiftyNetwork switches on and off; here it also names the local store file.
using System.IO;
using UnityEngine;

namespace NCMB
{
	public class NCMBSettings : MonoBehaviour
	{
		static string storePath;

		/// <summary>The JSON file that holds every class of objects (shared by the game processes on this machine).
		/// Default: ncmb.json in Application.persistentDataPath.</summary>
		public static string StorePath
		{
			get { return storePath ?? Path.Combine(Application.persistentDataPath, "ncmb.json"); }
			set { storePath = value; }
		}
	}
}
