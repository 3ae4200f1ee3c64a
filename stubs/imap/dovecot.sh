#!/usr/bin/env bash
# Stand-in for Gmail's IMAP server: Debian's dovecot-imapd, configured under a folder of its
# own (nothing under /etc/dovecot is read or changed), plain IMAP without TLS on 127.0.0.1,
# one test user, "/" as the hierarchy separator, maildir storage in that folder, and a user
# "fulluser" (same password) whose mailbox is full: the server refuses its appends for quota.
#
# Usage: dovecot.sh start [PORT [USER [PASSWORD]]]   write the configuration, start, wait for the port
#        dovecot.sh stop                              stop the server of that folder
#        dovecot.sh clean                             stop it and remove the folder (mail included)
# Environment (arguments win over it):
#   IMAP_STANDIN_DIR       folder of configuration, state and mail (default /tmp/galrenor-imap);
#                          under root the mail is the user dovecot's: its path must be open to it
#   IMAP_STANDIN_PORT      port of the IMAP listener (default 10143)
#   IMAP_STANDIN_USER      test user (default testuser)
#   IMAP_STANDIN_PASSWORD  its password (default testpass; no ':' in user or password)
# dovecot-imapd is installed with apt-get when it is missing.
set -euo pipefail

action="${1:-}"
dir="${IMAP_STANDIN_DIR:-/tmp/galrenor-imap}"
port="${2:-${IMAP_STANDIN_PORT:-10143}}"
user="${3:-${IMAP_STANDIN_USER:-testuser}}"
password="${4:-${IMAP_STANDIN_PASSWORD:-testpass}}"
conf="$dir/dovecot.conf"

usage() {
    awk 'NR > 1 && /^#/ { sub(/^# ?/, ""); print; next } NR > 1 { exit }' "$0"
}

install_dovecot() {
    if command -v dovecot >/dev/null 2>&1 && command -v doveadm >/dev/null 2>&1; then
        return
    fi
    echo "dovecot.sh: installing dovecot-imapd" >&2
    # Another apt may be running: wait for its lock rather than fail.
    export DEBIAN_FRONTEND=noninteractive
    if ! apt-get -o DPkg::Lock::Timeout=900 install -y dovecot-imapd >&2; then
        apt-get -o DPkg::Lock::Timeout=900 update >&2
        apt-get -o DPkg::Lock::Timeout=900 install -y dovecot-imapd >&2
    fi
}

write_config() {
    case "$user$password" in
        *:*) echo "dovecot.sh: no ':' allowed in user or password" >&2; exit 2 ;;
    esac
    local uname gname login mailuser mailgroup mailuid
    uname="$(id -un)"
    gname="$(id -gn)"
    login="$uname"
    mailuser="$uname"
    mailgroup="$gname"
    if [ "$(id -u)" = 0 ]; then
        # Dovecot lets neither imap-login nor the mail processes run as root: under root
        # they run as the unprivileged users that the dovecot package makes.
        login=dovenull
        mailuser=dovecot
        mailgroup="$(id -gn dovecot)"
    fi
    mailuid="$(id -u "$mailuser")"
    mkdir -p "$dir/run" "$dir/state" "$dir/mail" "$dir/home"
    chown "$mailuser:$mailgroup" "$dir/mail" "$dir/home"
    printf '%s:{PLAIN}%s:::::\n' "$user" "$password" > "$dir/users"
    printf 'fulluser:{PLAIN}%s::::::userdb_quota_rule=*:storage=1B\n' "$password" >> "$dir/users"
    chmod 600 "$dir/users"
    cat > "$conf" <<EOF
# Written by stubs/imap/dovecot.sh: the IMAP stand-in for Gmail.
base_dir = $dir/run
state_dir = $dir/state
instance_name = galrenor-imap
log_path = $dir/dovecot.log
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
# Everything runs as the user who starts it, but for imap-login and mail under root.
default_internal_user = $uname
default_internal_group = $gname
default_login_user = $login
first_valid_uid = $mailuid
last_valid_uid = $mailuid
first_valid_gid = 0
mail_uid = $mailuser
mail_gid = $mailgroup
mail_home = $dir/home/%u
mail_location = maildir:$dir/mail/%u:LAYOUT=fs
mail_plugins = quota
plugin {
  quota = maildir:User quota
}
namespace inbox {
  inbox = yes
  separator = /
  prefix =
}
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u $dir/users
}
userdb {
  driver = passwd-file
  args = username_format=%u $dir/users
}
service imap-login {
  chroot =
  inet_listener imap {
    address = 127.0.0.1
    port = $port
  }
  inet_listener imaps {
    port = 0
  }
}
service anvil {
  chroot =
}
EOF
}

is_running() {
    [ -f "$dir/run/master.pid" ] && kill -0 "$(cat "$dir/run/master.pid")" 2>/dev/null
}

port_taken() {
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

# True when an IMAP greeting ("* OK ...") comes on the port.
imap_answers() {
    (
        exec 3<>"/dev/tcp/127.0.0.1/$1" || exit 1
        IFS= read -r -t 2 line <&3 || exit 1
        printf 'a LOGOUT\r\n' >&3
        case "$line" in
            "* OK"*) exit 0 ;;
            *) exit 1 ;;
        esac
    ) 2>/dev/null
}

stop_server() {
    if ! is_running; then
        return
    fi
    local pid
    pid="$(cat "$dir/run/master.pid")"
    doveadm -c "$conf" stop >/dev/null 2>&1 || kill "$pid" 2>/dev/null || true
    for _ in $(seq 1 100); do
        kill -0 "$pid" 2>/dev/null || return 0
        sleep 0.1
    done
    kill -9 "$pid" 2>/dev/null || true
}

case "$action" in
    start)
        install_dovecot
        stop_server
        write_config
        if port_taken "$port"; then
            echo "dovecot.sh: port $port is taken by another program" >&2
            exit 1
        fi
        dovecot -c "$conf" 2>>"$dir/dovecot.log"
        for _ in $(seq 1 100); do
            if imap_answers "$port"; then
                echo "IMAP stand-in on 127.0.0.1:$port, user $user, password $password, folder $dir"
                exit 0
            fi
            sleep 0.1
        done
        echo "dovecot.sh: the server did not answer on port $port; see $dir/dovecot.log" >&2
        tail -n 20 "$dir/dovecot.log" >&2 || true
        exit 1
        ;;
    stop)
        stop_server
        ;;
    clean)
        stop_server
        rm -rf "$dir"
        ;;
    *)
        usage >&2
        exit 2
        ;;
esac
