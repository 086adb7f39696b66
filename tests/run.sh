#!/usr/bin/env bash
# Builds the solution and runs all the tests under Mono and Xvfb. A local dovecot on 127.0.0.1
# (plain IMAP, passwd-file user test@example.com / secret) serves the IMAP tests and is
# stopped afterwards.
set -eu
cd "$(dirname "$0")/.."
dotnet build GarnoTor.sln -nologo -v q
work=$(mktemp -d)
trap 'kill $(cat "$work/run/master.pid" 2>/dev/null) 2>/dev/null; sleep 1; rm -rf "$work"' EXIT
port=${IMAP_TEST_PORT:-10143}
mkdir -p "$work/run" "$work/mail"
chmod 755 "$work"
chown dovecot "$work/mail"
echo "test@example.com:{PLAIN}secret:$(id -u dovecot):$(id -g dovecot)::$work/mail/test" > "$work/users"
cat > "$work/dovecot.conf" <<EOF
base_dir = $work/run
state_dir = $work/run
log_path = $work/dovecot.log
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
first_valid_uid = 1
default_internal_user = dovecot
default_login_user = dovenull
mail_location = maildir:~/Maildir
namespace inbox {
  inbox = yes
  separator = /
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = $port
  }
  inet_listener imaps {
    port = 0
  }
}
passdb {
  driver = passwd-file
  args = $work/users
}
userdb {
  driver = passwd-file
  args = $work/users
}
EOF
dovecot -c "$work/dovecot.conf"
export IMAP_TEST_PORT=$port MONO_IOMAP=all
runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe)
xvfb-run -a mono "$runner" tests/GarnoTor.Tests/bin/Debug/net48/GarnoTor.Tests.dll
