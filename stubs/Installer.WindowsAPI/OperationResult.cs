// Stand-in for Installer.WindowsAPI.Models.Results (unpublished installer library): the result of an installer operation.
namespace Installer.WindowsAPI.Models.Results;

public interface IOperationResult;
