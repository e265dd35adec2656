/*
 * When the component starts, reads Levels/Level1.xml into memory, relative to the working
 * directory, and writes it gzip-compressed to s.zip. The output is a single gzip stream, not a zip
 * archive, whatever the extension suggests.
 */
using UnityEngine;
using System.IO;
using System.IO.Compression;

public class Zipper : MonoBehaviour
{
    /// <summary>
    /// These constants combine into the relative path "Levels/Level1.xml"; the level number 1 is
    /// fixed in Compress.
    /// </summary>
    private const string levelFolder = "Levels";
    private const string baseFileName = "Level";
    private const string extension = ".xml";

    // Use this for initialization
    void Start()
    {
        Compress();
    }

    private void Decompress()
    {
        byte[] original;

        //Read original file
        using (FileStream mFileStream = new FileStream("s.zip", FileMode.Open))
        {
            original = new byte[mFileStream.Length];
            mFileStream.Read(original, 0, (int)mFileStream.Length);
        }


        using (FileStream fs = new FileStream("s.xml", FileMode.Create))
        {
            using (GZipStream gzip = new GZipStream(fs, CompressionMode.Decompress, false))
            {
                gzip.Read(original, 0, original.Length);
            }
        }
    }

    private void Compress()
    {
        byte[] original;

        //Read original file
        using (FileStream f = new FileStream(levelFolder + "/" + baseFileName + "1" + extension, FileMode.Open))
        {
            original = new byte[f.Length];
            f.Read(original, 0, (int)f.Length);
        }


        //Write compressed file
        using (FileStream fs = new FileStream("s.zip", FileMode.Create))
        {
            // With leaveOpen false, disposing the GZipStream also closes fs. Disposing it is also
            // what writes the final compressed block, so s.zip is complete only once this using
            // block ends.
            using (GZipStream gzip = new GZipStream(fs, CompressionMode.Compress, false))
            {
                gzip.Write(original, 0, original.Length);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
