#!/usr/bin/env bash
# Starts the test/run stand-in for the real POP3 server that Phalanx proxies to: Debian's dovecot-pop3d
# as an ordinary process (never the system service, /etc/dovecot is not read), on loopback only.
#   stubs/dovecot/start.sh [rundir]      (or DOVECOT_RUNDIR=...; default: a new temp dir)
# Ports: DOVECOT_POP3_PORT (default 11110) and DOVECOT_POP3S_PORT (default 11995).
# Everything runtime (config, logs, certificates, a fresh copy of the maildir) goes under the rundir.
# stdout is shell code for `eval`: it exports DOVECOT_RUNDIR, the ports, DOVECOT_CA (the test CA file)
# and HOME/XDG_CONFIG_HOME, the run's own home whose Mono user trust store holds the CA (run mono with it).
# The same lines are kept in <rundir>/env. Stop with stubs/dovecot/stop.sh <rundir>.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
rundir=${1:-${DOVECOT_RUNDIR:-}}
[ -n "$rundir" ] || rundir=$(mktemp -d /tmp/phalanx-dovecot.XXXXXX)
mkdir -p "$rundir" && rundir=$(cd "$rundir" && pwd)
pop3=${DOVECOT_POP3_PORT:-11110}
pop3s=${DOVECOT_POP3S_PORT:-11995}

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
greets() { (exec 3<>"/dev/tcp/127.0.0.1/$1" && read -r -t 2 line <&3 && [[ $line == +OK* ]]) 2>/dev/null; }
for p in "$pop3" "$pop3s"; do
  if answers "$p"; then echo "start.sh: port $p on 127.0.0.1 is already in use" >&2; exit 1; fi
done

rm -rf "$rundir/base" "$rundir/state" "$rundir/mail" "$rundir/certs" "$rundir/home"
mkdir -p "$rundir/base" "$rundir/state" "$rundir/certs" "$rundir/home/.config"
: > "$rundir/dovecot.log"

# Dovecot needs unprivileged users for its login and internal processes and refuses uid 0 for mail
# access; as root the package's own "dovenull"/"dovecot" users serve (they must be able to reach the
# rundir), otherwise everything runs as the calling user.
if [ "$(id -u)" = 0 ]; then login_user=dovenull; login_group=dovecot; mail_user=dovecot
else login_user=$(id -un); login_group=$(id -gn); mail_user=$(id -un); fi
mail_uid=$(id -u "$mail_user"); mail_gid=$(id -g "$mail_user")

# Fresh maildirs: every user gets the sample messages, so DELE in one run does not reach the next.
cp "$here/passwd" "$rundir/passwd"
for u in $(grep -v '^#' "$here/passwd" | cut -d: -f1); do
  mkdir -p "$rundir/mail/$u/cur" "$rundir/mail/$u/new" "$rundir/mail/$u/tmp"
  n=0
  for m in "$here"/mail/*.eml; do
    n=$((n + 1)); cp "$m" "$rundir/mail/$u/new/$((1715000000 + n)).M${n}P1.stub"
  done
done
chown -R "$mail_uid:$mail_gid" "$rundir/mail"
if [ "$(id -u)" = 0 ]; then
  chmod 755 "$rundir"
  runuser -u "$mail_user" -- test -r "$rundir/passwd" -a -w "$rundir/mail" || {
    echo "start.sh: user $mail_user cannot reach $rundir; give a rundir whose parent folders others may enter" >&2; exit 1; }
fi

# Certificate for localhost from a throwaway CA; Mono trusts the CA through the run's own HOME.
c=$rundir/certs
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=Phalanx test CA" \
  -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
  -keyout "$c/ca.key" -out "$c/ca.pem" 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$c/localhost.key" -out "$c/localhost.csr" 2>/dev/null
printf '%s\n' "subjectAltName=DNS:localhost,IP:127.0.0.1" "basicConstraints=CA:FALSE" \
  "keyUsage=critical,digitalSignature,keyEncipherment" "extendedKeyUsage=serverAuth" \
  "authorityKeyIdentifier=keyid" > "$c/localhost.ext"
openssl x509 -req -in "$c/localhost.csr" -CA "$c/ca.pem" -CAkey "$c/ca.key" -CAcreateserial -days 30 \
  -extfile "$c/localhost.ext" -out "$c/localhost.pem" 2>/dev/null
HOME=$rundir/home XDG_CONFIG_HOME=$rundir/home/.config cert-sync --quiet --user "$c/ca.pem" >/dev/null

sed -e "s|@RUNDIR@|$rundir|g" -e "s|@POP3_PORT@|$pop3|g" -e "s|@POP3S_PORT@|$pop3s|g" \
    -e "s|@LOGIN_USER@|$login_user|g" -e "s|@LOGIN_GROUP@|$login_group|g" \
    -e "s|@MAIL_UID@|$mail_uid|g" -e "s|@MAIL_GID@|$mail_gid|g" "$here/dovecot.conf.in" > "$rundir/dovecot.conf"

dovecot -c "$rundir/dovecot.conf"
for i in $(seq 100); do
  if greets "$pop3" && answers "$pop3s"; then break; fi
  if [ "$i" = 100 ]; then echo "start.sh: dovecot did not answer; log:" >&2; cat "$rundir/dovecot.log" >&2; exit 1; fi
  sleep 0.1
done

cat > "$rundir/env" <<END
export DOVECOT_RUNDIR='$rundir'
export DOVECOT_POP3_PORT=$pop3
export DOVECOT_POP3S_PORT=$pop3s
export DOVECOT_CA='$c/ca.pem'
export HOME='$rundir/home'
export XDG_CONFIG_HOME='$rundir/home/.config'
END
cat "$rundir/env"
