/// <summary>
/// Names four AI states: idle, patrolling, attacking and turning position.
/// </summary>
public enum AIState {
	Idle,
	Patrol,
	Attacking,
	TurnPosition
}
