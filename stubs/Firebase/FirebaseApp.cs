// Stand-in for the Firebase Unity SDK's Firebase.FirebaseApp and DependencyStatus: there are no
// native parts to miss, so the dependencies are always available.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        public static Task FixDependenciesAsync()
        {
            return Task.CompletedTask;
        }
    }
}
