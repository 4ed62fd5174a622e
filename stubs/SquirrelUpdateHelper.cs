// Stand-in for SquirrelReleaseHelperStandard (an outside library that no package registry
// serves). The update server and installer are not rebuilt: the update address is a local folder
// of release packages (IISFtpManager-1.2.0-full.nupkg), and an update copies the newest package
// into the program's local application-data folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using EasDataTransfer.DTO.Common;
using SquirrelReleaseHelperStandard.Model;

namespace SquirrelReleaseHelperStandard.Model
{
    public class CheckUpdateReturnParameter
    {
        public bool NewVersionAvailable { get; set; }
        public Version FutureVersion { get; set; }
    }

    public class UpdateProgress
    {
        public int Progress { get; set; }
    }
}

namespace SquirrelReleaseHelperStandard
{
    public class SquirrelUpdateHelper
    {
        private readonly string _updateServerAdress;
        private static AssemblyName Program => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();

        public SquirrelUpdateHelper(string updateServerAdress)
        {
            _updateServerAdress = updateServerAdress;
        }

        public OperationResult CheckForUpdate(out CheckUpdateReturnParameter checkUpdateReturnParameter)
        {
            checkUpdateReturnParameter = new CheckUpdateReturnParameter();
            try
            {
                var newest = FindNewestPackage(out var version);
                checkUpdateReturnParameter.FutureVersion = version;
                checkUpdateReturnParameter.NewVersionAvailable = newest != null && version > Program.Version;
                return new OperationResult();
            }
            catch (Exception exception)
            {
                return new OperationResult(exception);
            }
        }

        /// <summary>
        /// Returns at once; the copy runs on a worker task, reporting 0 to 100.
        /// </summary>
        public void UpdateWithProgress(Action<UpdateProgress> onProgress, Action<OperationResult> onCompleted)
        {
            Task.Run(() =>
            {
                try
                {
                    var package = FindNewestPackage(out _);
                    if (package == null)
                    {
                        onCompleted(new OperationResult(false, "Kein Update Paket gefunden."));
                        return;
                    }

                    var targetFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.Name, "packages");
                    Directory.CreateDirectory(targetFolder);
                    using (var source = File.OpenRead(package))
                    using (var target = File.Create(Path.Combine(targetFolder, Path.GetFileName(package))))
                    {
                        var buffer = new byte[81920];
                        int read;
                        onProgress(new UpdateProgress { Progress = 0 });
                        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            target.Write(buffer, 0, read);
                            onProgress(new UpdateProgress { Progress = (int)(100 * source.Position / Math.Max(1, source.Length)) });
                        }
                        onProgress(new UpdateProgress { Progress = 100 });
                    }

                    // Unlike the library, which updates through a Squirrel update server and
                    // installer, this stub only copies the package file; nothing is installed, yet
                    // success is still reported.
                    onCompleted(new OperationResult("Update installiert."));
                }
                catch (Exception exception)
                {
                    onCompleted(new OperationResult(exception));
                }
            });
        }

        /// <summary>
        /// The newest package of this program in the update folder, or null when there is none.
        /// </summary>
        private string FindNewestPackage(out Version version)
        {
            if (string.IsNullOrWhiteSpace(_updateServerAdress))
                throw new InvalidOperationException("Keine Update Adresse konfiguriert.");

            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _updateServerAdress);
            if (!Directory.Exists(folder))
                throw new DirectoryNotFoundException($"Update Ordner ({folder}) existiert nicht.");

            var prefix = Program.Name + "-";
            var newest = Directory.GetFiles(folder, prefix + "*-full.nupkg")
                .Select(file => new { file, version = Version.TryParse(Path.GetFileName(file).Substring(prefix.Length).Replace("-full.nupkg", ""), out var v) ? v : null })
                .Where(x => x.version != null)
                .OrderByDescending(x => x.version)
                .FirstOrDefault();

            version = newest?.version;
            return newest?.file;
        }
    }
}
