// Stand-in for the label app maker's licence library, as the app calls it. No licence server is
// reached and no key is ever accepted: the state is the trial (or expired once the app expires
// it), and every activation or key change is refused.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Valtatia.Licensing
{
    /// <summary>State of the licence. The app names the same states in older and newer spellings.</summary>
    public enum LicenseStatus
    {
        NotLoaded = 0,
        TrialMode = 1,
        evaluation = TrialMode,
        Licensed = 2,
        Valid = Licensed,
        LicenseOk = Licensed,
        Expired = 3,
        expired = Expired,
        LicenseExpired = Expired,
    }

    /// <summary>Result of a licence check or activation.</summary>
    public enum ResultStatus
    {
        license_evaluation,
        license_valid,
        license_expired,
        activation_code_mismatch,
        PendingActivation,
        Valid,
        Expired,
        Error,
        ConnectionProblem,
        InvalidPublicKey,
        InvalidResponse,
        LicenseNotFound,
    }

    public class LicensingException : Exception
    {
        public LicensingException(string message) : base(message) { }
    }

    /// <summary>What a licence check found (the app only names the type).</summary>
    public class LicenseValidationInfo
    {
    }

    public class Licensing
    {
        public event EventHandler LicenseUpdated;

        public bool LicenseLoaded { get; private set; }
        public LicenseStatus LicenseState { get; private set; } = LicenseStatus.NotLoaded;
        /// <summary>Never set: no licence is ever granted.</summary>
        public string LicensedTo { get { return ""; } }
        public DateTime ExpiryUTC { get { return DateTime.MinValue; } }
        public bool ExpiryUnlimited { get { return false; } }
        /// <summary>Identifies this installation (derived from the application id handed to Initialize).</summary>
        public Guid DeviceKey { get; private set; }

        /// <summary>Loads the licence state for this installation: always the trial.</summary>
        public void Initialize(string licenseFile, Guid productId, string machineName, string extraInfo, string appId, string publicKey)
        {
            using (var md5 = MD5.Create())
                DeviceKey = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(productId + "|" + (appId ?? ""))));
            LicenseState = LicenseStatus.TrialMode;
            LicenseLoaded = true;
        }

        /// <summary>Checks the licence: the trial, or the expired state once expired. Listeners
        /// hear of the checked state through LicenseUpdated.</summary>
        public ResultStatus CheckLicense()
        {
            if (!LicenseLoaded) throw new LicensingException("The licence is not initialised.");
            var result = LicenseState == LicenseStatus.Expired ? ResultStatus.license_expired : ResultStatus.license_evaluation;
            LicenseUpdated?.Invoke(this, EventArgs.Empty);
            return result;
        }

        public void ExpireLicense()
        {
            LicenseState = LicenseStatus.Expired;
            LicenseUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Activation with a key: always refused, the state is unchanged.</summary>
        public Task<ResultStatus> ActivateAsync(string licenseKey)
        {
            return Task.FromResult(ResultStatus.InvalidResponse);
        }

        /// <summary>De-activation: there is no licence to give back; the state is unchanged.</summary>
        public Task DeleteLicenseAsync()
        {
            return Task.FromException(new LicensingException("No licence is activated on this device."));
        }
    }
}
