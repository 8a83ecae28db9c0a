#!/usr/bin/env bash
# The project's commands, each from a clean checkout:
#   ./run.sh start   build, then serve the sites on http://127.0.0.1:8080 in the foreground
#   ./run.sh test    build, serve the sites on port 8181, run the tests under Mono, stop the sites
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"

missing=()
for package in mono-complete mono-fastcgi-server4 nginx-light; do
	dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if [ ${#missing[@]} -gt 0 ]; then
	apt-get update -q
	DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"
fi
dotnet build CmsSites.sln -nologo -v q

# Fresh seed content; the export folder for c:\JobPostingsForSyndication\ under MONO_IOMAP=all.
mkdir -p run/c:/JobPostingsForSyndication
cp stubs/ContentManagement/content.xml run/content.xml

pids=()
stop() {
	[ ${#pids[@]} -eq 0 ] || kill "${pids[@]}" 2>/dev/null || true
}
trap stop EXIT

# serve HTTP_PORT FASTCGI_PORT: the ASP.NET host behind nginx, in the background.
serve() {
	local apps="/cms:$root/001_CmsSharePointConnector/src/,/drabe:$root/004_DrabeRen/src/"
	[ ! -d examples ] || apps="$apps,/examples:$root/examples/"
	cat > "run/nginx-$1.conf" <<CONF
daemon off; pid $root/run/nginx-$1.pid; error_log $root/run/nginx-$1-error.log; events {}
http { access_log off; server { listen 127.0.0.1:$1; location / {
	fastcgi_pass 127.0.0.1:$2; include /etc/nginx/fastcgi_params;
	fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }
CONF
	(cd run && MONO_IOMAP=all exec fastcgi-mono-server4 /applications="$apps" /socket=tcp:127.0.0.1:"$2" > "fastcgi-$1.log" 2>&1) &
	pids+=($!)
	nginx -c "$root/run/nginx-$1.conf" &
	pids+=($!)
	for _ in $(seq 60); do
		curl -sf -o /dev/null "http://127.0.0.1:$1/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/TelneLix/" && break
		sleep 1
	done
}

case "${1:-}" in
	start)
		serve 8080 9000
		echo "Serving on http://127.0.0.1:8080 (Ctrl-C stops); add &mode=PresentationUnpublished for the console:"
		while read -r page; do
			echo "  http://127.0.0.1:8080$page"
		done <<PAGES
/cms/Templates/ExternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/External/
/cms/Templates/ExternalNews.aspx?posting=/Channels/CmsSharePointConnector/External/CompanyNews
/cms/Templates/ExternalPressRelease.aspx?posting=/Channels/CmsSharePointConnector/External/PressKit
/cms/Templates/InternalChannelScript.aspx?channel=/Channels/CmsSharePointConnector/Internal/
/cms/Templates/InternalNews.aspx?posting=/Channels/CmsSharePointConnector/Internal/StaffNews
/cms/Templates/InternalPressRelease.aspx?posting=/Channels/CmsSharePointConnector/Internal/PartnerRelease
/drabe/Templates/InternalChannelScript.aspx?channel=/Channels/TelneLix/
/drabe/Templates/JobPosting.aspx?posting=/Channels/TelneLix/JobPostings/SeniorEngineer
/drabe/Templates/PressRelease.aspx?posting=/Channels/TelneLix/News/Results
/drabe/Templates/PressReleaseDoc.aspx?posting=/Channels/TelneLix/News/AnnualReport
/examples/Default.aspx?posting=/Channels/TelneLix/Cultures/en-us/Welcome
/examples/Default.aspx?posting=/Channels/Examples/BadSize
PAGES
		wait
		;;
	test)
		serve 8181 9181
		runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
		status=0
		(cd tests/bin/Debug/net48 && SITE_URL=http://127.0.0.1:8181 REPO_ROOT="$root" MONO_IOMAP=all mono "$runner" Tests.dll) || status=$?
		exit $status
		;;
	*)
		echo "usage: $0 start|test" >&2
		exit 2
		;;
esac
