/*
 * Shares text, an optional image and a link through the NativeShare plugin, but only while the
 * injected connection service reports the network as available. The texture overload first saves
 * the image as a PNG under persistentDataPath, then goes through the path overload.
 */
using System.IO;
using Assets.Scripts.Service.NetConnection;
using UnityEngine;

namespace Assets.Scripts.Service.Share
{
    public class NativeShareService : IShareService
    {
        [Inject]
        public INetConnectionService NetConnectionService { get; set; }

        #region IShareService implementation

        public void Share(string shareText, string imagePath = "", string url = "", string subject = "")
        {
            // When the network is unavailable the call does nothing and reports nothing back to
            // the caller.
            if (NetConnectionService.Available)
            {
                NativeShare.Share(shareText, imagePath, url, Application.productName, "text/html", false, "Select sharing app");
            }
        }
        
        public void Share(string shareText, Texture2D image, string url = "", string subject = "")
        {
            // Every call uses the same file name, so each shared texture overwrites the previous
            // one. The file is written even when the share is then skipped for lack of network.
            string imagePath = Path.Combine(Application.persistentDataPath, "photo.png");
            File.WriteAllBytes(imagePath, image.EncodeToPNG());
            Share(shareText, imagePath, url, subject);
        }
        
        #endregion
    }
}
