/// <summary>
/// Eighteen carriers in six groups of three tiers, valued 0 to 17. eu_carrier_none is 18, not 0, so
/// an unset field holds eu_swim_ring_1.
/// </summary>
public enum EuCarrier
{
    eu_swim_ring_1,
    eu_swim_ring_2,
    eu_swim_ring_3,
    eu_surf_board_1,
    eu_surf_board_2,
    eu_surf_board_3,
    eu_pan_1,
    eu_pan_2,
    eu_pan_3,
    eu_raft_1,
    eu_raft_2,
    eu_raft_3,
    eu_shell_1,
    eu_shell_2,
    eu_shell_3,
    eu_fish_1,
    eu_fish_2,
    eu_fish_3,
    eu_carrier_none
}
