/* Stand-in for the motion-control card and its driver LTDMC, so the library runs without the
 * hardware. It simulates one card in plain static variables: outputs wired to inputs bit for bit,
 * axes that reach their targets at once (or stop at an enabled soft limit, counted in pulses), jog
 * and torque moves that run until stopped. Every call that has no effect here is accepted and
 * returns 0. Built into libLTDMC.so by LTDMC.targets. */
#include <pthread.h>
#include <string.h>
#include <time.h>

#define AXES 32
#define PORTS 10

static unsigned int out_word[PORTS];      /* output levels, 1 = off */
static double flip_back[PORTS * 32];      /* when a reversed bit flips back, 0 = never */
static double position[AXES];             /* command = encoder position, user units */
static double max_speed[AXES];            /* of the last profile */
static int running[AXES];
static int enabled[AXES];
static unsigned short home_result[AXES];
static unsigned int total_axes = AXES;
static double equiv[AXES];                /* pulses per user unit */
static int soft_on[AXES], soft_neg[AXES], soft_pos[AXES]; /* soft limits in pulses */
static pthread_mutex_t io_lock = PTHREAD_MUTEX_INITIALIZER;

static double now(void) {
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

/* a target past an enabled soft limit stops at that limit */
static double in_soft_limits(unsigned short axis, double target) {
    if (soft_on[axis] && target * equiv[axis] > soft_pos[axis]) return soft_pos[axis] / equiv[axis];
    if (soft_on[axis] && target * equiv[axis] < soft_neg[axis]) return soft_neg[axis] / equiv[axis];
    return target;
}

static void stop_all(void) {
    memset(running, 0, sizeof running);
}

short dmc_board_init(void) {
    pthread_mutex_lock(&io_lock);
    memset(out_word, 0xFF, sizeof out_word);
    memset(flip_back, 0, sizeof flip_back);
    pthread_mutex_unlock(&io_lock);
    memset(position, 0, sizeof position);
    memset(max_speed, 0, sizeof max_speed);
    memset(enabled, 0, sizeof enabled);
    memset(home_result, 0, sizeof home_result);
    memset(soft_on, 0, sizeof soft_on);
    stop_all();
    return 1;
}
short dmc_board_close(void) { return 0; }
short dmc_soft_reset(unsigned short card) {
    stop_all();
    memset(enabled, 0, sizeof enabled);
    return 0;
}
short dmc_emg_stop(unsigned short card) { stop_all(); return 0; }

/* IO */
unsigned int dmc_read_outport(unsigned short card, unsigned short port) {
    pthread_mutex_lock(&io_lock);
    double t = now();
    for (int i = 0; i < 32; i++) {
        double *due = &flip_back[port * 32 + i];
        if (*due > 0 && t >= *due) { out_word[port] ^= 1u << i; *due = 0; }
    }
    unsigned int word = out_word[port];
    pthread_mutex_unlock(&io_lock);
    return word;
}
unsigned int dmc_read_inport(unsigned short card, unsigned short port) {
    return dmc_read_outport(card, port);
}
short dmc_write_outbit(unsigned short card, unsigned short bit, unsigned short level) {
    pthread_mutex_lock(&io_lock);
    if (level) out_word[bit / 32] |= 1u << bit % 32;
    else out_word[bit / 32] &= ~(1u << bit % 32);
    flip_back[bit] = 0;
    pthread_mutex_unlock(&io_lock);
    return 0;
}
short dmc_reverse_outbit(unsigned short card, unsigned short bit, double time) {
    pthread_mutex_lock(&io_lock);
    out_word[bit / 32] ^= 1u << bit % 32;
    flip_back[bit] = time > 0 ? now() + time : 0;
    pthread_mutex_unlock(&io_lock);
    return 0;
}
short dmc_set_extra_encoder_mode(unsigned short card, unsigned short channel, unsigned short mode, unsigned short multiple) { return 0; }
short dmc_set_extra_encoder(unsigned short card, unsigned short channel, int count) { return 0; }

/* bus */
short nmc_get_total_axes(unsigned short card, unsigned int *axes) { *axes = total_axes; return 0; }
/* not a driver call: lets a test stand in a card with fewer axes */
void stub_set_total_axes(unsigned int axes) { total_axes = axes; }
short nmc_get_total_ionum(unsigned short card, unsigned short *inputs, unsigned short *outputs) {
    *inputs = 32;
    *outputs = 32;
    return 0;
}
short nmc_get_errcode(unsigned short card, unsigned short channel, unsigned short *error) { *error = 0; return 0; }
short nmc_clear_errcode(unsigned short card, unsigned short channel) { return 0; }

/* axis power and status */
short nmc_get_axis_errcode(unsigned short card, unsigned short axis, unsigned short *error) { *error = 0; return 0; }
short nmc_clear_axis_errcode(unsigned short card, unsigned short axis) { return 0; }
short nmc_get_axis_state_machine(unsigned short card, unsigned short axis, unsigned short *state) {
    *state = enabled[axis] ? 4 : 2; /* 4: 操作使能状态, 2: 准备启动状态 */
    return 0;
}
short nmc_set_axis_enable(unsigned short card, unsigned short axis) { enabled[axis] = 1; return 0; }
short nmc_set_axis_disable(unsigned short card, unsigned short axis) { enabled[axis] = 0; return 0; }
unsigned int dmc_axis_io_status(unsigned short card, unsigned short axis) { return 0; }

/* axis settings */
short nmc_set_offset_pos(unsigned short card, unsigned short axis, double offset) { return 0; }
short dmc_set_equiv(unsigned short card, unsigned short axis, double pulses) { equiv[axis] = pulses; return 0; }
short dmc_set_s_profile(unsigned short card, unsigned short axis, unsigned short mode, double s_time) { return 0; }
short dmc_set_dec_stop_time(unsigned short card, unsigned short axis, double time) { return 0; }
short dmc_set_emg_mode(unsigned short card, unsigned short axis, unsigned short enable, unsigned short logic) { return 0; }
short dmc_set_axis_io_map(unsigned short card, unsigned short axis, unsigned short signal, unsigned short io_type, unsigned short io_index, double filter) { return 0; }
short dmc_set_softlimit(unsigned short card, unsigned short axis, unsigned short enable, unsigned short source, unsigned short action, int neg_limit, int pos_limit) {
    soft_on[axis] = enable;
    soft_neg[axis] = neg_limit;
    soft_pos[axis] = pos_limit;
    return 0;
}
short dmc_set_factor_error(unsigned short card, unsigned short axis, double factor, int pulses) { return 0; }
short dmc_set_profile_unit(unsigned short card, unsigned short axis, double start_speed, double speed, double acc_time, double dec_time, double stop_speed) {
    max_speed[axis] = speed;
    return 0;
}

/* positions and moves */
short dmc_set_position_unit(unsigned short card, unsigned short axis, double pos) { position[axis] = pos; return 0; }
short dmc_get_position_unit(unsigned short card, unsigned short axis, double *pos) { *pos = position[axis]; return 0; }
short dmc_set_encoder_unit(unsigned short card, unsigned short axis, double pos) { position[axis] = pos; return 0; }
short dmc_get_encoder_unit(unsigned short card, unsigned short axis, double *pos) { *pos = position[axis]; return 0; }
short dmc_read_current_speed_unit(unsigned short card, unsigned short axis, double *speed) {
    *speed = running[axis] ? max_speed[axis] : 0;
    return 0;
}
short dmc_check_done(unsigned short card, unsigned short axis) { return running[axis] ? 0 : 1; }
short dmc_check_success_encoder(unsigned short card, unsigned short axis) { return running[axis] ? 0 : 1; }
short dmc_pmove_unit(unsigned short card, unsigned short axis, double dist, unsigned short mode) {
    position[axis] = in_soft_limits(axis, mode ? dist : position[axis] + dist); /* 0 relative, 1 absolute */
    return 0;
}
short dmc_update_target_position_unit(unsigned short card, unsigned short axis, double pos) { position[axis] = in_soft_limits(axis, pos); return 0; }
short dmc_vmove(unsigned short card, unsigned short axis, unsigned short dir) { running[axis] = 1; return 0; }
short dmc_stop(unsigned short card, unsigned short axis, unsigned short mode) { running[axis] = 0; return 0; }
short dmc_change_speed_unit(unsigned short card, unsigned short axis, double speed, double time) { max_speed[axis] = speed; return 0; }

/* homing and torque */
short nmc_set_home_profile(unsigned short card, unsigned short axis, unsigned short mode, double low_speed, double high_speed, double acc_time, double dec_time, double offset) { return 0; }
short nmc_home_move(unsigned short card, unsigned short axis) {
    position[axis] = 0;
    home_result[axis] = 1;
    return 0;
}
short dmc_get_home_result(unsigned short card, unsigned short axis, unsigned short *result) { *result = home_result[axis]; return 0; }
short nmc_torque_move(unsigned short card, unsigned short axis, int torque, unsigned short limit_on, double limit_speed, unsigned short mode) { running[axis] = 1; return 0; }
short nmc_change_torque(unsigned short card, unsigned short axis, int torque) { return 0; }

/* axis compare and high-speed compare */
short dmc_compare_set_config(unsigned short card, unsigned short axis, unsigned short enable, unsigned short source) { return 0; }
short dmc_compare_clear_points(unsigned short card, unsigned short axis) { return 0; }
short dmc_compare_add_point_cycle(unsigned short card, unsigned short axis, int pos, unsigned short dir, unsigned short bit, unsigned int cycle, unsigned short level) { return 0; }
short dmc_hcmp_set_mode(unsigned short card, unsigned short unit, unsigned short mode) { return 0; }
short dmc_hcmp_set_config(unsigned short card, unsigned short unit, unsigned short channel, unsigned short source, unsigned short logic, int time) { return 0; }
short dmc_hcmp_add_point(unsigned short card, unsigned short unit, int pos) { return 0; }
short dmc_hcmp_clear_points(unsigned short card, unsigned short unit) { return 0; }
