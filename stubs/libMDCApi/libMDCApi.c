/*
 * Stand-in for the native MDC client library (libMDCApi64.dll), built by gcc into
 * libMDCApi64.so. Only the exports that MdcCSApi calls. It speaks the text protocol of the
 * MdcServer stand-in: "LOGIN id password" answered "READY" or "FAIL reason", "SUB exchange
 * comm,comm,..." answered by "Q exchange,commodity,<18 deal fields>" lines.
 */
#include <arpa/inet.h>
#include <netdb.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

enum { Connecting = 1, ConnectFail = 2, Connected = 3, Logoning = 4, LogonOK = 5, Complete = 20,
       LogonFail = 30, UserClose = 32 };
enum { Success = 0, Fail = -1, SessionNotExist = -2 };
enum { Realtime = 2 };

#pragma pack(push, 4)
typedef struct {
    void (*connection_state)(int32_t handle, int32_t state, const char *description);
    void (*quotation_change)(int32_t handle, const void *quotation, int32_t state);
    void *history_response, *quotation_response, *commodity_response;
} listener_t;

typedef struct {
    int64_t flag;
    int32_t Date, Time;
    double LastPrice, OpenPrice;
    int32_t TradeCondition;
    double Amount, TotalAmount, HighestPrice, LowestPrice;
    uint32_t Volume, TotalVolume, OpenInterest, OutStandingVolume;
    int32_t PriceInDepth;
    double BidPrice, AskPrice;
    uint32_t BidVolume, AskVolume;
} deal_t;

typedef struct {
    const char *Exchange, *Commodity;
    uint32_t UniqueID;
    void *Basic, *Deal, *Depth;
} quotation_t;
#pragma pack(pop)

#define MAX_CONN 64
#define MAX_SUBS 64

typedef struct {
    listener_t *listener;
    int auto_reconnect, keep_subscribe;
    char host[256], port[16], id[128], password[128];
    char *subs[MAX_SUBS]; /* "exchange comm,comm" */
    int nsubs, fd, ready, closing, started;
    pthread_t thread;
    pthread_mutex_t lock;
} conn_t;

static conn_t *conns[MAX_CONN + 1];
static int next_handle = 1;
static pthread_mutex_t conns_lock = PTHREAD_MUTEX_INITIALIZER;

int64_t mdca_version(void) { return 0x00010000; }
int mdca_initial(void) { return 1; }
int mdca_terminal(void) { return 1; }

static conn_t *find(int handle) {
    return handle > 0 && handle <= MAX_CONN ? conns[handle] : NULL;
}

static void report(int handle, conn_t *c, int state, const char *description) {
    c->listener->connection_state(handle, state, description);
}

static int send_line(conn_t *c, const char *a, const char *b, const char *d) {
    char line[1024];
    int n = snprintf(line, sizeof line, "%s %s %s\n", a, b, d);
    return c->fd >= 0 && send(c->fd, line, n, MSG_NOSIGNAL) == n ? 0 : -1;
}

/* Sends "SUB exchange list" for one stored subscription. */
static void send_sub(conn_t *c, const char *sub) {
    char exchange[256];
    const char *space = strchr(sub, ' ');
    snprintf(exchange, sizeof exchange, "%.*s", (int)(space - sub), sub);
    send_line(c, "SUB", exchange, space + 1);
}

static void quotation(int handle, conn_t *c, char *line) {
    deal_t deal;
    quotation_t q;
    char *fields[20];
    int n = 0;
    for (char *save, *f = strtok_r(line, ",", &save); f && n < 20; f = strtok_r(NULL, ",", &save))
        fields[n++] = f;
    if (n < 20) return;
    memset(&deal, 0, sizeof deal);
    deal.flag = 0x3FFFF; /* every QuotColumnDeal bit */
    deal.Date = atoi(fields[2]);
    deal.Time = atoi(fields[3]);
    deal.LastPrice = atof(fields[4]);
    deal.OpenPrice = atof(fields[5]);
    deal.TradeCondition = atoi(fields[6]);
    deal.Amount = atof(fields[7]);
    deal.TotalAmount = atof(fields[8]);
    deal.HighestPrice = atof(fields[9]);
    deal.LowestPrice = atof(fields[10]);
    deal.Volume = strtoul(fields[11], NULL, 10);
    deal.TotalVolume = strtoul(fields[12], NULL, 10);
    deal.OpenInterest = strtoul(fields[13], NULL, 10);
    deal.OutStandingVolume = strtoul(fields[14], NULL, 10);
    deal.PriceInDepth = atoi(fields[15]);
    deal.BidPrice = atof(fields[16]);
    deal.AskPrice = atof(fields[17]);
    deal.BidVolume = strtoul(fields[18], NULL, 10);
    deal.AskVolume = strtoul(fields[19], NULL, 10);
    memset(&q, 0, sizeof q);
    q.Exchange = fields[0];
    q.Commodity = fields[1];
    q.Deal = &deal;
    c->listener->quotation_change(handle, &q, Realtime);
}

static int dial(conn_t *c) {
    struct addrinfo hints = {0}, *res;
    int fd = -1;
    hints.ai_family = AF_INET;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(c->host, c->port, &hints, &res) != 0) return -1;
    fd = socket(res->ai_family, res->ai_socktype, 0);
    if (fd >= 0 && connect(fd, res->ai_addr, res->ai_addrlen) != 0) { close(fd); fd = -1; }
    freeaddrinfo(res);
    return fd;
}

/* One session: returns 1 when it should be tried again. */
static int session(int handle, conn_t *c) {
    char buf[4096], *line, *nl;
    size_t len = 0;
    report(handle, c, Connecting, "connecting");
    int fd = dial(c);
    if (fd < 0) { report(handle, c, ConnectFail, "connect fail"); return c->auto_reconnect; }
    pthread_mutex_lock(&c->lock);
    c->fd = fd;
    if (c->closing) shutdown(fd, SHUT_RDWR);
    pthread_mutex_unlock(&c->lock);
    report(handle, c, Connected, "connected");
    report(handle, c, Logoning, "logging on");
    pthread_mutex_lock(&c->lock);
    send_line(c, "LOGIN", c->id, c->password);
    pthread_mutex_unlock(&c->lock);
    for (;;) {
        ssize_t n = recv(fd, buf + len, sizeof buf - 1 - len, 0);
        if (n <= 0) break;
        len += n;
        buf[len] = 0;
        for (line = buf; (nl = strchr(line, '\n')); line = nl + 1) {
            *nl = 0;
            if (nl > line && nl[-1] == '\r') nl[-1] = 0;
            if (strcmp(line, "READY") == 0) {
                report(handle, c, LogonOK, "logon ok");
                pthread_mutex_lock(&c->lock);
                c->ready = 1;
                for (int i = 0; i < c->nsubs; i++) send_sub(c, c->subs[i]);
                pthread_mutex_unlock(&c->lock);
                report(handle, c, Complete, "complete");
            } else if (strncmp(line, "FAIL", 4) == 0) {
                report(handle, c, LogonFail, line[4] ? line + 5 : "logon fail");
                pthread_mutex_lock(&c->lock);
                c->fd = -1;
                pthread_mutex_unlock(&c->lock);
                close(fd);
                return 0;
            } else if (strncmp(line, "Q ", 2) == 0) {
                quotation(handle, c, line + 2);
            }
        }
        memmove(buf, line, len -= line - buf);
    }
    pthread_mutex_lock(&c->lock);
    c->fd = -1;
    c->ready = 0;
    if (!c->keep_subscribe) {
        for (int i = 0; i < c->nsubs; i++) free(c->subs[i]);
        c->nsubs = 0;
    }
    pthread_mutex_unlock(&c->lock);
    close(fd);
    if (c->closing) return 0;
    report(handle, c, ConnectFail, "connection lost");
    return c->auto_reconnect;
}

static void *run(void *arg) {
    int handle = (int)(intptr_t)arg;
    conn_t *c = find(handle);
    while (!c->closing && session(handle, c) && !c->closing) sleep(1);
    return NULL;
}

int mdca_connection_create(listener_t *listener, int auto_reconnect, int keep_subscribe) {
    pthread_mutex_lock(&conns_lock);
    int handle = next_handle <= MAX_CONN ? next_handle++ : 0;
    if (handle) {
        conn_t *c = calloc(1, sizeof *c);
        c->listener = listener;
        c->auto_reconnect = auto_reconnect;
        c->keep_subscribe = keep_subscribe;
        c->fd = -1;
        pthread_mutex_init(&c->lock, NULL);
        conns[handle] = c;
    }
    pthread_mutex_unlock(&conns_lock);
    return handle;
}

int mdca_connection_start(int handle, const char *domain, const char *id, const char *password) {
    conn_t *c = find(handle);
    const char *colon = domain ? strrchr(domain, ':') : NULL;
    if (!c) return SessionNotExist;
    if (!colon || c->started) return Fail;
    snprintf(c->host, sizeof c->host, "%.*s", (int)(colon - domain), domain);
    snprintf(c->port, sizeof c->port, "%s", colon + 1);
    snprintf(c->id, sizeof c->id, "%s", id ? id : "");
    snprintf(c->password, sizeof c->password, "%s", password ? password : "");
    c->started = 1;
    return pthread_create(&c->thread, NULL, run, (void *)(intptr_t)handle) == 0 ? Success : Fail;
}

int mdca_connection_close(int handle) {
    conn_t *c = find(handle);
    if (!c) return SessionNotExist;
    pthread_mutex_lock(&c->lock);
    c->closing = 1;
    if (c->fd >= 0) shutdown(c->fd, SHUT_RDWR);
    pthread_mutex_unlock(&c->lock);
    if (c->started && !pthread_equal(c->thread, pthread_self())) pthread_join(c->thread, NULL);
    pthread_mutex_lock(&conns_lock);
    conns[handle] = NULL;
    pthread_mutex_unlock(&conns_lock);
    report(handle, c, UserClose, "user close");
    return Success;
}

/* Subscriptions made before logon are sent once the server answers READY. */
int mdca_quotation_subscribe(int handle, const char *exchange, const char *commodity_list, int type_flag) {
    conn_t *c = find(handle);
    char sub[1024];
    if (!c) return SessionNotExist;
    if (!exchange || !commodity_list) return Fail;
    snprintf(sub, sizeof sub, "%s %s", exchange, commodity_list);
    pthread_mutex_lock(&c->lock);
    if (c->nsubs < MAX_SUBS) c->subs[c->nsubs++] = strdup(sub);
    if (c->ready) send_sub(c, sub);
    pthread_mutex_unlock(&c->lock);
    return Success;
}
