/*
 * Wraps one parsed INF directive and exposes its three positional values as a session name, a
 * session GUID and an install section name, each read lazily on first access and kept in a backing
 * field.
 */
using System;
using System.Linq;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Directives
{
    public class AddAutoLoggerDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        private readonly DirectiveBase _directiveBase = directiveBase;
        private readonly InfFileInfoSet _infFileInfo = infFileInfo;

        private string? _sessionName;
        private Guid? _sessionGUID;
        private string? _addAutoLoggerInstallSectionName;

        /// <summary>
        /// Matches only when the key equals the constant and exactly three values are present; a
        /// null value list fails the check.
        /// </summary>
        public static Predicate<DirectiveBase> Condition => 
                dir => dir.Key == Constants.AddAutoLoggerDirectiveKey
                       && dir.Values?.Count == 3;

        public string SessionName
        {
            get => _sessionName ??= _directiveBase.Values.ElementAtOrDefault(0);
        }

        public Guid SessionGUID
        {
            get
            {
                if(_sessionGUID == null)
                {
                    // Guid.Parse throws if the second value is missing or is not a GUID, and
                    // nothing is cached in that case.
                    var value = Guid.Parse(_directiveBase.Values.ElementAtOrDefault(1));
                    _sessionGUID = value;
                    return value;
                }

                return _sessionGUID.Value;
            }
        }

        public string? AddAutoLoggerInstallSectionName
        {
            get => _addAutoLoggerInstallSectionName ??= _directiveBase.Values.ElementAtOrDefault(2);
        }
    }
}
