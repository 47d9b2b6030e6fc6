using System.IO;

namespace DrabeTra
{
    /// <summary>Folder copy and delete for the channel folders.</summary>
    public class DoDirfile
    {
        /// <summary>Copies every file and subfolder of sourceDir into destDir (overwriting).</summary>
        public void CopyDir(string sourceDir, string destDir)
        {
            DirectoryInfo src = new DirectoryInfo(sourceDir), dest = Directory.CreateDirectory(destDir);
            foreach (FileInfo f in src.GetFiles()) f.CopyTo(Path.Combine(dest.FullName, f.Name), true);
            foreach (DirectoryInfo d in src.GetDirectories()) CopyDir(d.FullName, Path.Combine(dest.FullName, d.Name));
        }

        /// <summary>Deletes dir with all it holds.</summary>
        public void DeleteDir(string dir)
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
