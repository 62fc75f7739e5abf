/*
 * The contract for anything that recalculates itself through a parameterless Update call.
 */
namespace Spine {
public interface IUpdatable {
	void Update ();
}
}
