/*
 * Boot contract with Init, plus read-only Progress and IsBootFinished properties to poll.
 */
namespace PriraRen.Skeleton
{
	public interface IBoot
	{
        bool IsBootFinished { get; }

        void Init();

        float Progress { get; }
	}
}
