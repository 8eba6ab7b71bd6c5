#!/usr/bin/env bash
# Start a throw-away vsftpd on 127.0.0.1 for tests (plain FTP + explicit FTPS, same account; its
# self-signed certificate is trusted for this user).
# Needs root and the Debian packages vsftpd + openssl (installed by the caller).
#   bash .ci/ftp-server.sh      -> prints "export AFT_FTP_...=..." lines on stdout
#   source .ci/ftp-server.sh    -> same, but exports them into the calling shell
# Safe to run again: stops the instance it started before and reuses the user.

# When sourced, run in a child bash (keeps set -euo pipefail out of the caller) and eval its output.
if [[ "${BASH_SOURCE[0]}" != "$0" ]]; then
  _aft_env="$(bash "${BASH_SOURCE[0]}")" || { echo "ftp-server.sh failed" >&2; return 1; }
  eval "$_aft_env"; unset _aft_env
  return 0
fi

set -euo pipefail

FTP_USER="${AFT_FTP_USER:-aftftp}"
FTP_PASS="${AFT_FTP_PASSWORD:-aft-$(openssl rand -hex 8)}"
FTP_PORT="${AFT_FTP_PORT:-2121}"
STATE=/tmp/aft-vsftpd
CONF="$STATE/vsftpd.conf"

mkdir -p "$STATE" /var/run/vsftpd/empty

# Stop a previous instance started by this script (only if the pid really is our vsftpd).
ours() { [[ "$(tr '\0' ' ' 2>/dev/null <"/proc/$1/cmdline")" == "vsftpd $CONF"* ]]; }
if [[ -f "$STATE/vsftpd.pid" ]]; then
  old="$(cat "$STATE/vsftpd.pid")"
  if ours "$old"; then
    kill "$old" || true
    for _ in $(seq 50); do ours "$old" || break; sleep 0.1; done
  fi
  rm -f "$STATE/vsftpd.pid"
fi

# Throw-away local user (shell must be listed in /etc/shells because of pam_shells).
id "$FTP_USER" >/dev/null 2>&1 || useradd --create-home --shell /bin/bash "$FTP_USER"
echo "$FTP_USER:$FTP_PASS" | chpasswd
FTP_HOME="$(getent passwd "$FTP_USER" | cut -d: -f6)"
install -d -o "$FTP_USER" -g "$FTP_USER" "$FTP_HOME/incoming" "$FTP_HOME/incoming/sub"

# Self-signed certificate for CN=localhost.
if [[ ! -s "$STATE/cert.pem" ]]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" \
    -keyout "$STATE/key.pem" -out "$STATE/cert.pem" 2>/dev/null
  chmod 600 "$STATE/key.pem"
fi
# Trust it for this user, as an install trusts its FTP server's certificate (Mono's own store).
cert-sync --quiet --user "$STATE/cert.pem" >/dev/null

cat > "$CONF" <<EOF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$FTP_PORT
background=NO
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chroot_local_user=NO
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=30000
pasv_max_port=30009
port_enable=YES
connect_from_port_20=NO
ssl_enable=YES
allow_anon_ssl=NO
force_local_logins_ssl=NO
force_local_data_ssl=NO
require_ssl_reuse=NO
ssl_tlsv1=YES
ssl_sslv2=NO
ssl_sslv3=NO
ssl_ciphers=HIGH
rsa_cert_file=$STATE/cert.pem
rsa_private_key_file=$STATE/key.pem
xferlog_enable=YES
vsftpd_log_file=$STATE/vsftpd.log
EOF

# vsftpd writes "500 OOPS" start-up errors to fd 0, so point fd 0 at the log as well.
setsid vsftpd "$CONF" 0<>"$STATE/stdout.log" >&0 2>&0 &
echo $! > "$STATE/vsftpd.pid"

# Wait for the 220 greeting.
greeting=""
for _ in $(seq 50); do
  greeting="$( (exec 3<>"/dev/tcp/127.0.0.1/$FTP_PORT" && read -r -t 2 l <&3 && echo "$l") 2>/dev/null || true)"
  [[ "$greeting" == 220* ]] && break
  sleep 0.2
done
if [[ "$greeting" != 220* ]]; then
  echo "vsftpd did not come up on 127.0.0.1:$FTP_PORT" >&2; cat "$STATE/stdout.log" >&2; exit 1
fi

for kv in AFT_FTP_HOST=127.0.0.1 AFT_FTP_PORT="$FTP_PORT" AFT_FTP_USER="$FTP_USER" \
          AFT_FTP_PASSWORD="$FTP_PASS" AFT_FTP_DIR=incoming AFT_FTP_CN=localhost; do
  printf 'export %s=%q\n' "${kv%%=*}" "${kv#*=}"
done
