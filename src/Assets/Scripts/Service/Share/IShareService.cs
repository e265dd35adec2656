/*
 * Contract for sharing text with an optional image, given either as a path or as a Texture2D, plus
 * a URL and a subject.
 */
using UnityEngine;

namespace Assets.Scripts.Service.Share
{
    public interface IShareService
    {
        void Share(string shareText, string imagePath = "", string url = "", string subject = "");

        void Share(string shareText, Texture2D image, string url = "", string subject = "");
    }
}
