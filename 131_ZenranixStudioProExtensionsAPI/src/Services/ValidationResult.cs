namespace Zenranix.StudioPro.ExtensionsAPI.Services;

/// <summary>
/// The outcome of INameValidationService.IsNameValid: valid, or invalid with the reason.
/// </summary>
public sealed class ValidationResult
{
    private ValidationResult(bool isValid, string? errorMessage)
    {
        IsValid = isValid;
        ErrorMessage = errorMessage;
    }

    public static ValidationResult Valid { get; } = new(true, null);

    public static ValidationResult Invalid(string errorMessage)
    {
        if (string.IsNullOrEmpty(errorMessage))
            throw new ArgumentNullException(nameof(errorMessage));

        return new ValidationResult(false, errorMessage);
    }

    public bool IsValid { get; }

    /// <summary>
    /// Why the name is not valid; null when it is.
    /// </summary>
    public string? ErrorMessage { get; }
}
